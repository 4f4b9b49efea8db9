/// <summary>
/// A message posted to a task through GData.PostMessage.
/// </summary>
public class Message
{
    public int ID;
    public object Param;

    public Message(int id, object param)
    {
        ID = id;
        Param = param;
    }
}
