/*
 * Only one compare target exists, LevelRank, which is also the default value 0.
 */
namespace Pro.Tutorial
{
    public enum CompareContent
    {
        LevelRank=0
    }
}
