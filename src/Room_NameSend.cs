/*
 * Handles the room-name field. NSend creates a room (in roomc) or joins one (in roomj) under the
 * typed name, up to four players. Photon callbacks update the player-count and player-number
 * labels and play sounds. On the joining side, any player's disconnect sends this client back to
 * psel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Room_NameSend : Photon.MonoBehaviour {

	private string name;								// 名前データ
	private InputField nameIF;
	private Text mcountT;
	private Text pnumT;
	private SoundManager soundM;

	void Start () {
		nameIF = GameObject.Find ("NameSpace").GetComponent<InputField> ();
		mcountT = GameObject.Find ("MCount").GetComponent<Text> ();
		pnumT = GameObject.Find ("PNum").GetComponent<Text> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
	}
	public void NSend () {
		if (!PhotonNetwork.inRoom) {
			// Does nothing once in a room; an empty name plays the error sound.
			if (nameIF.text != string.Empty) {
				if (SceneManager.GetActiveScene ().name == "roomc") {
					// The creator is 1P, hence the fixed label in OnCreatedRoom.
					PhotonNetwork.CreateRoom (nameIF.text, new RoomOptions (){ maxPlayers = 4 }, null);
				} else {
					PhotonNetwork.JoinRoom(nameIF.text);
				}
			} else {
				soundM.sePlay (3, 0.75f);
			}
		}
	}
	public void OnCreatedRoom(){
		mcountT.text = "参加人数 : " + PhotonNetwork.room.PlayerCount + "/" + PhotonNetwork.room.MaxPlayers + "人";
		pnumT.text = "あなたは「1P」です";
		soundM.sePlay (1, 0.75f);
	}
	public void OnPhotonCreateRoomFailed() {
		soundM.sePlay (3, 0.75f);
	}
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {
		mcountT.text = "参加人数 : " + PhotonNetwork.room.PlayerCount + "/" + PhotonNetwork.room.MaxPlayers + "人";
		soundM.sePlay (1, 0.75f);
	}
	public void OnJoinedRoom() {
		if (SceneManager.GetActiveScene ().name != "roomc") {
			mcountT.text = "しばらくお待ちください…";
			// IDs outside 2–4 leave the label unchanged.
			switch (PhotonNetwork.player.ID) {
			case 2:
				pnumT.text = "あなたは「2P」です";
				break;
			case 3:
				pnumT.text = "あなたは「3P」です";
				break;
			case 4:
				pnumT.text = "あなたは「4P」です";
				break;
			}
			soundM.sePlay (1, 0.75f);
		}
	}
	public void OnPhotonJoinRoomFailed() {
		soundM.sePlay (3, 0.75f);
	}
	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		// Only the joining side leaves; the creator stays in its room.
		if (SceneManager.GetActiveScene ().name != "roomc") {
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom ();
			}
			soundM.sePlay (2, 0.75f);
			Application.LoadLevel ("psel");
		}
	}
}
