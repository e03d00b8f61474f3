using UnityEngine;

public class George_Start_FSM_Handler : MonoBehaviour {

	private Animator anim;
	public PlayerData _data;
	public MoveInfection _infection;

	// Use this for initialization
	void Start () {
		_data = GameManager.Instance._playerState.GetComponent<PlayerData>();
		_infection = MoveInfection.Instance;
		anim = GetComponent<Animator>();
		_data.hip.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
