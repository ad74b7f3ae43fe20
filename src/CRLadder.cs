/*
 * A ladder slot on a wall: a placed ladder shows.
 */
using UnityEngine;

public class CRLadder : MonoBehaviour
{
    public CRLadderID m_LadderID;
    public bool isVisible = false;

    private void Update()
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = isVisible;
        }
    }
}
