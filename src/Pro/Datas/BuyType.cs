/*
 * Why an item is bought (buy or detail), and whether it is paid in diamond or rmb.
 */
namespace Pro.Datas
{
    /// <summary>
    /// 购买目的
    /// </summary>
    public enum BuyType
    {
        buy = 0,
        detail = 1
    }

    public enum BuyWay
    {
        diamond = 0,
        rmb = 1,
    }
}
