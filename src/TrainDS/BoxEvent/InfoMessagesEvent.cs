/*
 * Shows a full-screen info sheet with an OK button when the main camera enters at beginner level;
 * at expert level the trigger is discarded unused. While the sheet is shown the train is paused.
 * LateUpdate then waits for one touch released inside the OK button, which unpauses the train and
 * destroys both the sheet and this trigger. Sheet textures come from Resources, chosen by message
 * type and language.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class InfoMessagesEvent : MonoBehaviour {
		
		public TypeMessage typeMessage = TypeMessage.None;
		
		private bool infoMessage;
		private readonly string path = "Textures/12-Info Sheets/";
		private GameObject goInfo;
		private GameObject goOk;
		
		private void LateUpdate() {
			// Only single-finger touches count; multi-touch input is ignored while the sheet is
			// up.
			if(infoMessage && Input.touchCount == 1) {
				
				if(Input.GetTouch(0).phase == TouchPhase.Ended) {
					Rect rectOk = goOk.guiTexture.GetScreenRect();
					if(rectOk.Contains(Input.GetTouch(0).position)) {
						Hide();
					}
				}
			}
		}

		private void OnTriggerEnter(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			if(ScenarioDS.Level == ScenarioDS.TypeLevel.DEBUTANT) {
				LoadMessage(typeMessage);
			} else if (ScenarioDS.Level == ScenarioDS.TypeLevel.EXPERT) {
				DestroyElements();
			}
		}

		private void LoadMessage(TypeMessage tm) {
			
			// None shows nothing and leaves the trigger in place, so the train is not paused.
			if(tm == TypeMessage.None) {
				return;
			}
			
			goInfo = new GameObject("InfoMessages");
			goInfo.transform.position = new Vector3(0.5f,0.5f,10f);
			goInfo.transform.localScale = Vector3.one;
			goInfo.AddComponent<GUITexture> ();
			goInfo.AddComponent<AspectRatioKeeper>();

			goOk = new GameObject("OK");
			goOk.transform.parent = goInfo.transform;
			// Local coordinates place the button toward the lower right of the sheet. A z of 11
			// against the sheet's 10 orders it in front.
			goOk.transform.localPosition = new Vector3(0.35f,-0.4f,11f);
			goOk.transform.localScale = new Vector3(0.15f, 0.1f,1);
			goOk.AddComponent<GUITexture>();

			infoMessage = true;
			Train.Instance.Pause = true;
			
			// Any language other than French selects the Dutch sheet.
			string lang = (ScenarioDS.Langue == ScenarioDS.TypeLangue.FR) ? "_Fr" : "_NL";

			string sheetPath;
			
			// Start, DoubleYellow and StationName use a mobile sheet; for example, Start in French
			// loads Info_Start_Mobile_Fr under the path. All other types omit the _Mobile part.
			switch(tm) {
				case TypeMessage.Start:
					sheetPath = path+"Info_"+tm.ToString()+"_Mobile"+lang;
					break;
				case TypeMessage.DoubleYellow:
					sheetPath = path+"Info_"+tm.ToString()+"_Mobile"+lang;
					break;
				case TypeMessage.StationName:
					sheetPath = path+"Info_"+tm.ToString()+"_Mobile"+lang;
					break;
				default:
					sheetPath = path+"Info_"+tm.ToString()+lang;
					break;
			}
			
			Debug.LogWarning("Loading Texture from "+sheetPath);
			
			goInfo.GetComponent<GUITexture>().texture = Resources.Load(sheetPath, typeof(Texture)) as Texture;
			goOk.GetComponent<GUITexture>().texture = Resources.Load(path+"OK_Button", typeof(Texture)) as Texture;
		}
		
		private void Hide() {
			infoMessage = false;
			Train.Instance.Pause = false;
			DestroyElements();
		}
		
		private void DestroyElements() {
			if(goInfo != null) {
				Destroy(goInfo);
			}
			Destroy(gameObject);
		}

		public enum TypeMessage {
			None,
			DoubleYellow,
			Guide,
			IOT,
			LineName,
			Night,
			Red,
			Start,
			StationName,
			WhereToStop
		}
	}
}
