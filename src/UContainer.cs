/*
 * Builds the runtime object tree in Awake: a game object carrying the core managers, with map,
 * sprite and pool children beneath it. It then initialises the scene, camera, resource and pool
 * managers.
 */
using UnityEngine;

public class UContainer : MonoBehaviour {
	[HideInInspector]
	public Transform mapTrm;
	[HideInInspector]
	public Transform gameTrm;
	[HideInInspector]
	public Transform sprTrm;
	[HideInInspector]
	public Transform poolTrm;
	
	private static UContainer ins;
	public static UContainer GetIns(){return ins;}
	
	
	void Awake () {
		ins=this;
		Init();
	}
	
	void OnDestroy(){
		ins=null;
	}
	
	/// <summary>
	/// AddComponent runs each new component's Awake immediately, so the GetIns calls at the end
	/// find the instances registered here.
	/// </summary>
	private void Init(){
		GameObject gameGo=new GameObject();
		gameGo.AddComponent<GameManager>();
		gameGo.AddComponent<GameState>();
		gameGo.AddComponent<HttpNetwork>();
		gameGo.AddComponent<InputManager>();
		gameGo.AddComponent<CameraManager>();
		gameGo.AddComponent<ResManager>();
		gameGo.AddComponent<NetManager>();
		gameGo.AddComponent<ItemManager>();
		gameGo.AddComponent<SceneSpriteManager>();
		gameGo.AddComponent<TorpedoManager>();
		gameGo.name="game";
		// The game object goes under this container, and the map, sprite and pool objects go under
		// the game object.
		gameGo.transform.parent=transform;
		gameTrm=gameGo.transform;
		
		GameObject mapGo=new GameObject();
		mapGo.AddComponent<SwitchSceneManager>();
		mapGo.AddComponent<SceneManager>();
		mapGo.AddComponent<GameCounter>();
		mapGo.name="map";
		mapGo.transform.parent=gameTrm;		
		
		GameObject sprGo=new GameObject();
		sprGo.AddComponent<SpriteManager>();
		sprGo.name="sprite";
		sprTrm=sprGo.transform;
		sprTrm.parent=gameTrm;
		
		
		GameObject poolGo=new GameObject();
		poolGo.AddComponent<PoolManager>();
		poolGo.name="pool";
		poolTrm=poolGo.transform;
		poolTrm.parent=gameTrm;
		
		// Only these four managers receive Init; ResManager.Init sets its save and read paths.
		SceneManager.GetIns().Init();
		CameraManager.GetIns().Init();
		ResManager.GetIns().Init();
		PoolManager.GetIns().Init();
	}
}
