/*
 * Lets the player open the train doors on one side and close them again, by tapping on-screen
 * buttons or pressing Left Shift or Right Shift. The state is closed, left open or right open, and
 * each change swaps the textures of the three GUITexture children. A door can open only from fully
 * closed, and it closes only through the button for the side that is open. Opening the left side
 * while stopped at a loading station with InnerMarker set spawns a loading animation, and its
 * CanCloseDoors flag must be true before any close. IsClose, IsLeft and IsRight publish the state,
 * and WarningMessageAlert forces a close by sending "Init".
 */
using UnityEngine;

public class Door : MonoBehaviour {

	/// <summary>
	/// Unlit and lit variants for the closed indicator and for each side button; Init, Left and
	/// Right choose among them.
	/// </summary>
	public Texture doorClose;
	public Texture doorCloseLight;
	public Texture doorLeft;
	public Texture doorLeftPressed;
	public Texture doorLeftLight;
	public Texture doorLeftLightPressed;
	public Texture doorRight;
	public Texture doorRightPressed;
	public Texture doorRightLight;
	public Texture doorRightLightPressed;

	/// <summary>
	/// Children named DoorClose, DoorLeft and DoorRight, found in Start; each must carry a
	/// GUITexture.
	/// </summary>
	private GameObject goDoorClose;
	private GameObject goDoorLeft;
	private GameObject goDoorRight;

	/// <summary>
	/// Screen-pixel rectangles of the side buttons, tested against touch positions.
	/// </summary>
	private Rect leftBtn,rightBtn;

	/// <summary>
	/// At most one of isLeft and isRight is true, and only while isClose is false.
	/// </summary>
	private bool isLeft=false,isRight=false;
	private bool isClose = true; 
	/// <summary>
	/// Set only by Left; while it is non-null, its CanCloseDoors must be true before a touch or key
	/// can close the doors.
	/// </summary>
	private AnimSceneLoadingStation m_AnimSceneLoadingStation;
	// Use this for initialization
	void Start () {

		// A missing child makes the .gameObject access throw here.
		goDoorClose = transform.FindChild ("DoorClose").gameObject;
		goDoorLeft = transform.FindChild ("DoorLeft").gameObject;
		goDoorRight =  transform.FindChild ("DoorRight").gameObject;
		leftBtn = goDoorLeft.GetComponent<GUITexture>().GetScreenRect ();
		rightBtn = goDoorRight.GetComponent<GUITexture>().GetScreenRect ();

		// Start in the closed state, with the close indicator lit.
		Init ();
	}

	// Update is called once per frame
	void Update () {
		// Paused or frozen frames ignore all input.
		if (TrainDS.Train.Instance.Pause || TrainDS.Train.Instance.FreezeAction)
			return;
		// The rectangles are read again each frame, so taps match where the buttons currently are
		// on screen.
		leftBtn = goDoorLeft.GetComponent<GUITexture>().GetScreenRect ();
		rightBtn = goDoorRight.GetComponent<GUITexture>().GetScreenRect();
		
		// Only a single finger is handled, and only in the frame it touches down.
		if (Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Vector3 touchPosition =  Input.GetTouch(0).position;
				if(isClose && !isLeft && !isRight && leftBtn.Contains(touchPosition)){
					Left ();
				}

				else if(isClose && !isLeft && !isRight && rightBtn.Contains(touchPosition)){
					Right ();
				}

				else {
					if((m_AnimSceneLoadingStation == null) || m_AnimSceneLoadingStation.CanCloseDoors)
					{
						// Tapping the open side again closes the doors unless the departure
						// procedure is running; tapping the other side does nothing.
						if(!TrainDS.Train.Instance.DepartureProcedure && !isClose && isLeft && leftBtn.Contains(touchPosition)){
							Init ();
						}
						
						else if(!TrainDS.Train.Instance.DepartureProcedure && !isClose && isRight && rightBtn.Contains(touchPosition)){
							Init ();
						}
					}
				}
			}
		}

		// These keys mirror the buttons, but closing by key does not check DepartureProcedure.
		if (Input.GetKeyDown (KeyCode.LeftShift) && isClose && !isLeft && !isRight) {
			Left ();
		} else if (Input.GetKeyDown (KeyCode.RightShift) && isClose && !isLeft && !isRight) {
			Right ();
		} else {
			if((m_AnimSceneLoadingStation == null) || m_AnimSceneLoadingStation.CanCloseDoors)
			{
				if (Input.GetKeyDown (KeyCode.LeftShift) && !isClose && isLeft) {
					Init ();
				} else if (Input.GetKeyDown (KeyCode.RightShift) && !isClose && isRight) {
					Init ();
				}
			}
		}


	}

	/// <summary>
	/// Closes both sides: side buttons unlit, close indicator lit.
	/// </summary>
	private void Init() {
		isLeft = isRight = false;
		isClose = true;
		goDoorLeft.GetComponent<GUITexture> ().texture = doorLeft;
		goDoorRight.GetComponent<GUITexture> ().texture = doorRight;
		goDoorClose.GetComponent<GUITexture> ().texture = doorCloseLight;
	}

	/// <summary>
	/// Each qualifying opening (Vit exactly 0, LoadingStation and InnerMarker) instantiates a new
	/// animation prefab from Resources.
	/// </summary>
	private void Left() {
		isClose = false;
		isLeft = true;
		goDoorLeft.GetComponent<GUITexture> ().texture = doorLeftLight;
		goDoorClose.GetComponent<GUITexture> ().texture = doorClose;
		if(TrainDS.Train.Instance.LoadingStation && TrainDS.Train.Instance.Vit == 0f && TrainDS.Train.Instance.InnerMarker)
		{
			m_AnimSceneLoadingStation = ((GameObject) Instantiate(Resources.Load("Prefabs/AnimSceneLoadingStation",typeof(GameObject)))).GetComponent<AnimSceneLoadingStation>();
		}
	}

	/// <summary>
	/// Opening the right side never spawns the animation.
	/// </summary>
	private void Right() {
		isClose = false;
		isRight = true;
		goDoorRight.GetComponent<GUITexture> ().texture = doorRightLight;
		goDoorClose.GetComponent<GUITexture> ().texture = doorClose;
	}

	public bool IsClose {
		get { return isClose; }
	}

	public bool IsLeft {
		get { return isLeft; }
	}

	public bool IsRight {
		get { return isRight; }
	}

	/// <summary>
	/// Public way to close the doors, with the same effect as Init.
	/// </summary>
	public void DoorClose (){
		Init ();
	}
}
