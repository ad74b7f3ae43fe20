/*
 * Nudges tagged NGUI nodes in from the screen edges, but only when the screen is exactly 2436
 * pixels wide. Awake decides whether this is needed and, only then, gathers every active object
 * that has one of five edge tags. Start shifts each gathered object's local position by a fixed
 * offset. On any other width the lists stay empty, so Start changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IphoneXUIAdapt : MonoBehaviour
{
    private bool isNeedAdapt = false;
    private List<GameObject> topLeftNodeObjList = new List<GameObject>();
    private List<GameObject> topRightNodeObjList = new List<GameObject>();
    private List<GameObject> bottomLeftNodeObjList = new List<GameObject>();
    private List<GameObject> bottomRightNodeObjList = new List<GameObject>();
    private List<GameObject> bottomNodeObjList = new List<GameObject>();

    /// <summary>
    /// Left nodes move right by deltaX, right nodes move left, and bottom nodes move up by deltaY;
    /// for example, a bottom-right node at (0,0) ends at (-0.025, 0.03).
    /// </summary>
    private float deltaX = 0.025f;
    private float deltaY = 0.03f;

    // Use this for initialization
    private void Awake()
    {
        // Integer widths strictly between 2435 and 2437 leave only 2436.
        if (Screen.width > 2435 && Screen.width < 2437)
        {
            isNeedAdapt = true;
        }

        if (isNeedAdapt)
        {
            topLeftNodeObjList = GameObject.FindGameObjectsWithTag("UITopLeftNode").ToList();
            topRightNodeObjList = GameObject.FindGameObjectsWithTag("UITopRightNode").ToList();
            bottomLeftNodeObjList = GameObject.FindGameObjectsWithTag("UIBottomLeftNode").ToList();
            bottomRightNodeObjList = GameObject.FindGameObjectsWithTag("UIBottomRightNode").ToList();
            bottomNodeObjList = GameObject.FindGameObjectsWithTag("UIBottomNode").ToList();
        }
    }

    private void Start()
    {
        foreach (var item in topLeftNodeObjList)
        {
            item.transform.localPosition += new Vector3(deltaX, 0, 0);
        }

        foreach (var item in topRightNodeObjList)
        {
            item.transform.localPosition += new Vector3(-deltaX, 0, 0);
        }

        foreach (var item in bottomLeftNodeObjList)
        {
            Debug.Log(item.name);
            item.transform.localPosition += new Vector3(deltaX, deltaY, 0);
        }

        foreach (var item in bottomRightNodeObjList)
        {
            item.transform.localPosition += new Vector3(-deltaX, deltaY, 0);
        }

        foreach (var item in bottomNodeObjList)
        {
            item.transform.localPosition += new Vector3(0, deltaY, 0);
        }
    }
}
