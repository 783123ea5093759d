/*
 * Tutorial icon names, used as written, with explicit numbers from peiluo 0 to heimu_baixiao 6.
 */
namespace Pro.Tutorial
{
    /// <summary>
    /// 新手引导小图标的名称
    /// </summary>
    public enum TutorialIcon
    {
        peiluo=0,
        luoqi_peiluo=1,
        peiluo_luoqi=2,
        meisha_wa_shu=3,
        guguwa_zhizhishu=4,
        baxiao_heimu=5,
        heimu_baixiao=6
    }
}
