using UnityEngine;

public class GamePlayer : MonoBehaviour {
	//Pvp 게임의 idx 0(isMine ? 0 : 1), 1(isMine ? 1 : 0)번 플레이어 상속받는 객체

	public yPlayMain PM;
	PhotonView pv;

	public UserInfo User;
	public bool IsDone;
	public bool IsInit;

	void Awake(){
		User = DB.Instance.USER;
		PM = GameObject.FindObjectOfType<yPlayMain>();
		pv = GetComponent<PhotonView>();
		PM.LabelTest.text += "/CraetePlayer";
		IsInit = true;
	}

	void Update(){
		if(pv.isMine && 
			!IsDone && 
			User.IsGetGoogleId && 
			User.IsEnemyGetID &&
		    PhotonNetwork.room.playerCount >= 2)
		{
			PM.LabelTest.text += "/PlayerReady";
			PM.MyState = yPlayMain.PLAYSTATE.GETENEMYDECK;
			IsDone = true;
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){

		//내꺼일때 PlayerInfo 정보 보내는 건데..
		//보내면서도 GetId 받은건지 확인도 함
		//일단 한번 씩만 (처음 한번) 내가 보낸 Id와 상대 정보 저장

		if(stream.isWriting &&
			!User.IsEnemyGetID)
		{
			GamePVPID Id = new GamePVPID();
			Id.PlayerID = User.UserGoogleId;
			Id.IsGetID = User.IsGetGoogleId;

			string JsonId = jJSON.ToJSON<GamePVPID>(Id);
			stream.SendNext(JsonId);
			PM.LabelTest.text += "/SendID";
		}

		if(stream.isReading){
			PM.LabelTest.text += "/IsReading";
			if(!User.IsGetGoogleId || !User.IsEnemyGetID){
				string GetString = (string) stream.ReceiveNext();
				GamePVPID Id = jJSON.FromJSON<GamePVPID>(GetString);
				User.EnemyGoogleId = Id.PlayerID;
				User.IsEnemyGetID = Id.IsGetID;
				User.IsGetGoogleId = true;
			}
		}
	}
}
