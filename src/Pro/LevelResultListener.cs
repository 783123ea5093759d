/*
 * Level end callbacks. Each returns an IEnumerator, so the caller must step through the returned
 * iterator for the work to run.
 */
using System.Collections;

namespace Pro
{
    public interface LevelResultListener
    {
        IEnumerator SubmitLevelResult(Level.LevelResult levelResult, Asset.CYBEVIK_LoadPercent loadPercent);

        IEnumerator LevelEnd(Level.LevelResult levelResult, Asset.CYBEVIK_LoadPercent loadPercent);

        IEnumerator SubmitBatteryAndDiamond();
    }

}
