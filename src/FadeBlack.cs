using UnityEngine;

/// <summary>
/// A black screen that fades out over what is under it, then goes away.
/// </summary>
public class FadeBlack : MonoBehaviour
{
    public TweenAlpha m_Fade;

    public static void FadeIn(float fTime, Transform parent, Vector3 pos)
    {
        FadeBlack fade = GData.dataLoadManager.LoadObject("FadeBlack", "ResGUI/FadeBlack/").GetComponent<FadeBlack>();
        fade.transform.parent = parent;
        fade.transform.localPosition = pos;
        fade.m_Fade.from = 1f;
        fade.m_Fade.to = 0f;
        fade.m_Fade.duration = fTime;
        fade.m_Fade.onFinished = tween => Destroy(fade.gameObject);
        fade.m_Fade.Play(true);
        NGUITools.SetActive(fade.gameObject, true);
    }
}
