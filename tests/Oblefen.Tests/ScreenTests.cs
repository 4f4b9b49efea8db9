/*
 * Exercises the window base class, the yes/no dialog and the main screen on a freshly started
 * game. Each test creates a window, drives it by sending OnClick messages or by calling its
 * methods, and then checks the labels and static instance fields that result. xUnit builds a new
 * instance for every test, so the constructor's Game.Start runs before each one.
 */
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The window base, the yes/no question and the main screen.</summary>
    public class ScreenTests
    {
        public ScreenTests() { Game.Start(); }

        [Fact]
        public void CreateSetsTheOpenWindowAndDestroyWndClearsIt()
        {
            AlertWnd wnd = GeneralWnd<AlertWnd>.Create("AlertWnd", "ResGUI/AlertWnd/");
            // Create stores the new window in the static m_Self and parents it under the main
            // panel, so both can be checked straight away.
            Assert.Same(wnd, GeneralWnd<AlertWnd>.m_Self);
            Assert.Same(GData.m_MainPanel.transform, wnd.transform.parent);

            GeneralWnd<AlertWnd>.DestroyWnd();
            // These checks use == rather than Assert.Null because Unity's overloaded equality
            // reports a destroyed object as null even while the C# reference is still held.
            Assert.True(GeneralWnd<AlertWnd>.m_Self == null);
            Assert.True(wnd == null);
        }

        [Fact]
        public void AlertYesNoRunsTheCallbackOfTheButtonClickedAndCloses()
        {
            string clicked = "";
            // Both callbacks append to the same string, so the final text shows which buttons
            // fired and in what order.
            AlertYesNo yes = AlertYesNo.Create(GData.m_MainPanel.transform, Vector3.zero, "Buy?", () => clicked += "yes", () => clicked += "no", "Buy", "Cancel");
            // This dialog is created without button labels, so only the first dialog's labels are
            // checked.
            AlertYesNo no = AlertYesNo.Create(GData.m_MainPanel.transform, Vector3.zero, "Buy?", () => clicked += "yes", () => clicked += "no");
            Runtime.Frame();
            Assert.Equal("Buy?", yes.m_Message.text);
            Assert.Equal("Cancel", yes.m_NoLabel.text);

            yes.m_YesBtn.SendMessage("OnClick");
            Assert.Equal("yes", clicked);
            // Clicking a button runs its callback and destroys the dialog, which is why the
            // reference compares equal to null afterwards.
            Assert.True(yes == null);

            no.m_NoBtn.SendMessage("OnClick");
            Assert.Equal("yesno", clicked);
            Assert.True(no == null);
        }

        [Fact]
        public void MainScreenOpensFromItsPrefabUnderTheMainPanel()
        {
            GameObject go = GData.dataLoadManager.LoadObject("MainScreen", "ResGUI/MainScreen/");
            go.transform.parent = GData.m_MainPanel.transform;
            NGUITools.SetActive(go, true);
            // The assertion expects MainScreen.self to be set once the loaded object has been
            // parented and activated.
            Assert.Same(go.GetComponent<MainScreen>(), MainScreen.self);
            Assert.Same(GData.m_MainPanel.transform, MainScreen.self.transform.parent);

            GData.PlayerParams.m_SelfData.pName = "Ayla";
            MainScreen.self.RefreshPlayerInfo();
            Assert.Equal("Ayla", MainScreen.self.m_PlayerName.text);

            // The main window is only expected to exist after a frame has run following
            // OpenMainWnd.
            MainScreen.self.OpenMainWnd();
            Runtime.Frame();
            Assert.NotNull(GeneralWnd<MainWnd>.m_Self);
        }
    }
}
