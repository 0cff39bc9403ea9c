/*
 * Shows a game clock in a GUIText. It displays "17 : 59" until the first refresh and counts up
 * from 18:00:00 only while CountTime is true and the game is not paused. Because mTime starts at
 * 64800, the first counting frame adds one second straight away.
 */
using UnityEngine;

[RequireComponent (typeof (GUIText))]
public class Hour : MonoBehaviour {

	public bool displayHour = true;
	public TypeRefresh typeRefresh = TypeRefresh.MINUTES;
	public enum TypeRefresh{SECONDS,MINUTES};

	private bool countTime = false;
	private int h = 18,m,s;
	private float mTime;
	private float travelTime;

	void Start () {

		if(!displayHour){
			Destroy(this.gameObject);
		}
		mTime = (s*1f) + (m*60f) + (h*3600f);
		GetComponent<GUIText>().text = "17 : 59";
		// The font scales with screen height: 16 at 390 px, so 32 at 780 px.
		GetComponent<GUIText>().fontSize = (int)((Screen.height/390f)*16f);
	}

	void Update () {

		GetComponent<GUIText>().fontSize = (int)((Screen.height/390f)*16f);

		if(!CountTime)
			return;
		if (!TrainDS.Train.Instance.Pause) {
			mTime += Time.deltaTime;
			travelTime += Time.deltaTime;
			if (mTime >= 1f) {
				
				s++;
				if (s >= 60) {
					s = 0;
					m++;
					if (m >= 60) {
						m = 0;
						// The hour wraps from 23 to 0.
						h = (h >= 23 ? 0 : h + 1);
					}
					if(typeRefresh == TypeRefresh.MINUTES)
						Refresh();
				}
				if(typeRefresh == TypeRefresh.SECONDS)
					Refresh();

				// mTime resets to 0 rather than dropping by 1, so time past each full second is
				// lost and the clock runs slightly slow.
				mTime = 0;
			}
		}
	}

	void Refresh(){
		if (typeRefresh == TypeRefresh.MINUTES) {
			GetComponent<GUIText> ().text = string.Format ("{0:00} : {1:00}", h, m);
		}else if(typeRefresh == TypeRefresh.SECONDS){
			GetComponent<GUIText> ().text = string.Format ("{0:00} : {1:00} : {2:00}", h, m,s);
		}
	}

	public float TravelTime{
		get{return travelTime;}
	}

	public bool CountTime {
		get { return countTime; }
		// Refreshes before storing the value, so turning counting on shows the current time at
		// once.
		set { 
			Refresh();
			countTime = value;}
	}
}
