/*
 * Target pages numbered 0 to 3: EnterGame, StartGame, ExitGame, MainMenu.
 */
namespace Pro.Tutorial
{
    /// <summary>
    /// 需要改变为哪个页面
    /// </summary>
    public enum TC_ChangePage
    {
        EnterGame=0,
        StartGame=1,
        ExitGame=2,
        MainMenu=3
    }
}
