/*
 * Drives a vigilance button drawn as a GUITexture and acknowledged by clicking it or holding
 * Space. YellowSignal starts a blinking coroutine that restarts itself each cycle and adds
 * unpaused time to mTime. A press before mTime reaches timeBeforeRed sets YELLOWPRESSED and stops
 * the blinking. Otherwise RedSignal raises a late-vigilance warning and StopForced switches to
 * RED, blinks red, plays the sound and freezes train actions. A press while RED and stopped resets
 * the manipulator index, hides redArrow and unfreezes the train, and the following release calls
 * NoSignal.
 */
using UnityEngine;
using System.Collections;
using TrainDS;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUITexture))]
public class TBL : MonoBehaviour {
	public Texture tbl;
	public Texture tblPressed;
	public Texture tblYellow;
	public Texture tblYellowPressed;
	public Texture tblRed;
	public Texture tblRedPressed;

	private TypeTBL typeTBL;

	[Range (0.25f, 1.0f)] public float blinkingSpeed = 0.5f;

	/// <summary>
	/// time that the user have to "valid" a yellow signal.
	/// </summary>
	[Range (3,7)]
	public float timeBeforeRed = 5;
	
	private float mTime;
	
	public GameObject redArrow;
	
	private AudioSource aS;
	
	
	// Use this for initialization
	void Start () {
		aS = this.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Train.Instance.Pause)return;

		// Since && binds tighter than ||, this is true while the left button is held over the
		// button's screen rectangle or Space is held, so the branch runs every frame of the hold.
		if (Input.GetMouseButton (0) && this.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) || Input.GetKey(KeyCode.Space)) {

			if (typeTBL == TypeTBL.NONE) {
				this.GetComponent<GUITexture>().texture = tblYellowPressed;
			} else if (typeTBL == TypeTBL.YELLOW) {
				// Zeroing mTime means the next YellowSignal counts its full timeBeforeRed again.
				typeTBL = TypeTBL.YELLOWPRESSED;
				StopCoroutine("YellowBlinking");
				this.GetComponent<GUITexture>().texture = tblYellowPressed;
				mTime = 0;
			} else if (typeTBL == TypeTBL.YELLOWPRESSED) {
				this.GetComponent<GUITexture>().texture = tblYellowPressed;
			} else if (typeTBL == TypeTBL.RED && Train.Instance.Vit == 0.0f) {
                isTblRed = true;
				this.GetComponent<GUITexture>().texture = tblRedPressed;
				StopCoroutine("RedBlinking");
				GameObject.Find ("GUI/BoutonManipulateur").SendMessage("AccIndexReset",SendMessageOptions.DontRequireReceiver);
				redArrow.SetActive(false);
				mTime = 0;
				
				Train.Instance.FreezeAction = false;
			}
		} else if (Input.GetMouseButtonUp(0) && this.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) ||  Input.GetKeyUp(KeyCode.Space)) {
		    // Release after a red acknowledgement returns to NONE and the plain texture.
		    if (isTblRed) {
                NoSignal();
                isTblRed = false;
		    } else if (typeTBL != TypeTBL.RED && typeTBL != TypeTBL.REDPPRESSED){
				this.GetComponent<GUITexture>().texture = tblYellow;
			}
		}

	}
	
	public void NoSignal() {
		typeTBL = TypeTBL.NONE;
		StopCoroutine("YellowBlinking");
		this.GetComponent<GUITexture>().texture = tbl;
	}
	
	public void YellowSignal() {
		typeTBL = TypeTBL.YELLOW;
		StartCoroutine("YellowBlinking");
	}

	
	/// <summary>
	/// Return gettted variable "playing" from AudioSource
	/// </summary>
	public bool Playing{
		get{
			return aS.isPlaying;
		}
	}
	
	/// <summary>
	/// if audioSource isn't playing call couroutine PlaySound
	/// </summary>
	private void AirBrakeUrgent() {
		// Keeps the sound from restarting while it is still playing.
		if (!Playing)
			StartCoroutine ("PlaySound");
	}

	public TypeTBL CurrentTypeTBL {
		get {
			return typeTBL;
		}
	}
	
	/// <summary>
	/// set gettexture to tblYellowPressed and stop forced train
	/// </summary>
	private void RedSignal() {
		this.GetComponent<GUITexture>().texture = tblYellowPressed;
		Debug.Log ("LateVigilance");
		// The warning object is looked up by name on each call.
		WarningMessages script = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
		script.GenericWarning(WarningMessages.TypeWarning.LateVigilance);

		Debug.LogWarning ("RedSignal ?");
		
		StopForced ();
	}
	
	public void StopForced() {
		// Train actions stay frozen until a red press in Update clears FreezeAction.
		typeTBL = TypeTBL.RED;
		StartCoroutine ("RedBlinking");
		AirBrakeUrgent();
		
		Train.Instance.FreezeAction = true;	
	}
	
	private void Signal(TypeTBL t) {
		typeTBL = t;
		
		// Only YELLOW and RED start a coroutine; any other value just sets the state.
		if (typeTBL == TypeTBL.YELLOW) {
			StartCoroutine ("YellowBlinking");
		} else if (typeTBL == TypeTBL.RED) {
			StartCoroutine ("RedBlinking");
		}
	}
	
    IEnumerator YellowBlinking()
    {

        // One call is one cycle: blinkingSpeed seconds on yellow, then as long on the plain
        // texture, counting only unpaused frames. With blinkingSpeed 0.5 and timeBeforeRed 5, each
        // cycle adds about 1 to mTime, so red comes after about five unanswered cycles.
        float mBlinking = 0;
        while (mBlinking < blinkingSpeed)
        {
            this.GetComponent<GUITexture>().texture = tblYellow;
            if (!Train.Instance.Pause)
            {
                mBlinking += Time.deltaTime;
                mTime += Time.deltaTime;
            }
            yield return null;
        }

        

        mBlinking = 0;
        while (mBlinking < blinkingSpeed)
        {
            this.GetComponent<GUITexture>().texture = tbl;
            if (!Train.Instance.Pause)
            {
                mBlinking += Time.deltaTime;
                mTime += Time.deltaTime;
            }
            yield return null;
        }



        if (mTime >= timeBeforeRed)
        {
            RedSignal();
            mTime = 0;
        }
        else
        {
            // YellowSignal starts the next cycle, so blinking continues until stopped by name.
            YellowSignal();
        }

	}
	
	IEnumerator RedBlinking() {
		
		float mBlinking = 0;
		while (mBlinking < blinkingSpeed) {
			this.GetComponent<GUITexture>().texture = tblRed;
			if(!Train.Instance.Pause)
			{
				mBlinking += Time.deltaTime;
				mTime += Time.deltaTime;
			}
			
			
			yield return null;
		}
		
		mBlinking = 0;
		while (mBlinking < blinkingSpeed) {
			this.GetComponent<GUITexture>().texture = tbl;
			if(!Train.Instance.Pause)
			{
				mBlinking += Time.deltaTime;
				mTime += Time.deltaTime;
			}
			yield return null;
		}
		
		// The red arrow appears once the train stands still.
		if(!redArrow.activeSelf && Train.Instance.Vit == 0.0f)
		{
			redArrow.SetActive(true);
		}
		
		// Restarting itself keeps red blinking until StopCoroutine("RedBlinking") is called.
		StartCoroutine ("RedBlinking");

	}
	
	IEnumerator PlaySound() {
		// Plays whatever clip the AudioSource already holds.
		aS.Play ();
		
		while (aS.isPlaying)
			yield return null;
		
	}
    public enum TypeTBL
    {
        NONE = 0,
        YELLOW = 1,
        YELLOWPRESSED = 2,
        RED = 3,
        REDPPRESSED = 4
    };

    /// <summary>
    /// Set on a red press so the following release calls NoSignal.
    /// </summary>
    private bool isTblRed;
}
