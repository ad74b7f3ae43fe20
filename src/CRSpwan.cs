/*
 * The robbers' spawn points for the final battle.
 */
using UnityEngine;

public class CRSpwan : MonoBehaviour
{
    public static CRSpwan mInstance;

    public Transform[] robberBattlePositions;

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public Vector3 GetSpawnRobberBattlePosition()
    {
        // The int overload of Random.Range excludes its upper bound, so with three positions the
        // index is 0, 1 or 2; an empty array throws.
        return robberBattlePositions[Random.Range(0, robberBattlePositions.Length)].position;
    }
}
