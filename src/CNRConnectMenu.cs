/*
 * The world-wide connect menu: each time it shows it connects to the chosen server, and every room-list update
 * from the lobby rebuilds the list as CNRRoomInfo entries made from roomInfoPrefab under
 * roomListRoot. SwitchToServer, sent by the server check boxes below it, reconnects to another
 * server.
 */
using System.Collections.Generic;
using UnityEngine;

public class CNRConnectMenu : Photon.MonoBehaviour
{
    public GameObject roomInfoPrefab;
    public GameObject roomListRoot;
    public UIDraggableCamera viewCamera;

    public WWServerList tCurServer = WWServerList.Asia;

    /// <summary>
    /// Distance between two entries of the list.
    /// </summary>
    private float roomInfoSpacing = 0.25f;

    private List<CNRRoomInfo> roomObjs = new List<CNRRoomInfo>();

    private void OnEnable()
    {
        ConnectToServer();
    }

    private void ConnectToServer()
    {
        if (!PhotonNetwork.connected)
        {
            Debug.Log("Connecting to server " + tCurServer);
            PhotonNetwork.ConnectUsingSettings(UserDataController.GetStrVersion());
        }
    }

    //======================================================

    private void OnReceivedRoomListUpdate()
    {
        RemoveAllRoomObjs();
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        for (int i = 0; i < rooms.Length; i++)
        {
            GameObject roomObj = Instantiate(roomInfoPrefab);
            roomObj.name = rooms[i].name;
            roomObj.transform.parent = roomListRoot.transform;
            roomObj.transform.localPosition = new Vector3(0, -i * roomInfoSpacing, 0);
            CNRRoomInfo roomInfo = roomObj.GetComponent<CNRRoomInfo>();
            roomInfo.mRoomInfo = rooms[i];
            roomInfo.roomName = rooms[i].name;
            roomInfo.playerCount = rooms[i].playerCount;
            roomObjs.Add(roomInfo);
        }
    }

    public void RemoveAllRoomObjs()
    {
        foreach (CNRRoomInfo roomInfo in roomObjs)
        {
            if (roomInfo != null)
            {
                roomInfo.toBeDestroyed = true;
                Destroy(roomInfo.gameObject);
            }
        }
        roomObjs.Clear();
    }

    public void ResetViewCameraPos()
    {
        viewCamera.transform.localPosition = Vector3.zero;
    }

    private void SwitchToServer(WWServerList server)
    {
        if (server == tCurServer)
        {
            return;
        }
        tCurServer = server;
        RemoveAllRoomObjs();
        PhotonNetwork.Disconnect();
        ConnectToServer();
    }
}
