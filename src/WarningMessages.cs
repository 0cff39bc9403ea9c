/*
 * Shows a full-screen rule-violation sheet and takes its penalty from ScoreDS. LoadWarning pauses
 * the train, picks a texture by warning type and language, and shows an OK button; LateUpdate
 * hides the sheet again when a single touch ends inside that button, which unpauses the train.
 * Each dedicated method such as Red applies its penalty at most once per component, then sets its
 * field to -1 to disable itself. GenericWarning instead reads a dictionary filled in Start from
 * the field values at that moment, and it disables nothing, so it can penalize repeatedly.
 */
using UnityEngine;
using System.Collections.Generic;
using TrainDS;

public class WarningMessages : MonoBehaviour {

  public enum TypeWarning {
    None,
    BadDoorSide,
    DoorOpenAfterDepartureProcedure,
    DoorOpenBeforeStopMarker,
    DoorOpenAfterStopMarker,
    DoorOpenNotInStation,
    KlaxonBeforeTunnel,
    LateVigilance,
    OverSpeed,
    OverSpeed160KmH,
    OverSpeedWhenLimited,
    Red,
    StartBeforeAuthorization,
    StartBeforeDoorClosed,
    TrainNotInStation
  }

  const string path = "Textures/14-Rules Sheets/";
  /// <summary>
  /// True while a sheet is shown; LateUpdate handles touches only then.
  /// </summary>
  bool warningMessage = false;

  /// <summary>
  /// Null until Start runs, so GenericWarning must not be called before that.
  /// </summary>
  Dictionary<TypeWarning, int> penalties = null;

  /// <summary>
  /// Public penalty points, editable in the inspector; -1 means disabled, and each dedicated method
  /// sets its field to -1 after its first use.
  /// </summary>
  public int badDoorSide = 3;
  public int doorOpenAfterDepartureProcedure = 3;
  public int doorOpenBeforeStopMarker = 3;
  public int doorOpenAfterStopMarker = 3;
  public int doorOpenNotInStation = 5;
  public int klaxonBeforeTunnel = 2;
  public int lateVigilance = 3;
  public int overSpeed = 8;
  public int overSpeed160KmH = 8;
  public int overSpeedWhenLimited = 5;
  public int red = 25;
  public int startBeforeAuthorization = 3;
  public int statBeforeDoorClosed = 3;
  /// <summary>
  /// Private, so unlike the other penalties it can't be set from the inspector.
  /// </summary>
  int trainNotInStation = 20;

  // Use this for initialization
  void Start () {
    // Copies the current field values, so later changes to the fields, including the -1 set by
    // dedicated methods, never reach the dictionary.
    penalties = new Dictionary<TypeWarning, int>();
    penalties.Add(TypeWarning.BadDoorSide, badDoorSide);
    penalties.Add(TypeWarning.DoorOpenAfterDepartureProcedure, doorOpenAfterDepartureProcedure);
    penalties.Add(TypeWarning.DoorOpenBeforeStopMarker, doorOpenBeforeStopMarker);
    penalties.Add(TypeWarning.DoorOpenAfterStopMarker, doorOpenAfterStopMarker);
    penalties.Add(TypeWarning.DoorOpenNotInStation, doorOpenNotInStation);
    penalties.Add(TypeWarning.KlaxonBeforeTunnel, klaxonBeforeTunnel);
    penalties.Add(TypeWarning.LateVigilance, lateVigilance);
    penalties.Add(TypeWarning.OverSpeed, overSpeed);
    penalties.Add(TypeWarning.OverSpeed160KmH, overSpeed160KmH);
    penalties.Add(TypeWarning.OverSpeedWhenLimited, overSpeedWhenLimited);
    penalties.Add(TypeWarning.Red, red);
    penalties.Add(TypeWarning.StartBeforeAuthorization, startBeforeAuthorization);
    penalties.Add(TypeWarning.StartBeforeDoorClosed, statBeforeDoorClosed);
    penalties.Add(TypeWarning.TrainNotInStation, trainNotInStation);
  }

  void LateUpdate() {
    // Only a single-touch gesture counts; while two fingers are down the sheet stays.
    if (warningMessage && Input.touchCount == 1) {
      if (Input.GetTouch(0).phase == TouchPhase.Ended) {
        // Tests where the touch ended against the OK child's screen rectangle.
        Rect r = transform.FindChild("OK").guiTexture.GetScreenRect();
        if (r.Contains(Input.GetTouch(0).position)) {
          Hide();
        }
      }
    }
  }

  /// <summary>
  /// Clears the sheet and unpauses the train; the score is not touched.
  /// </summary>
  void Hide() {
    warningMessage = false;
    Train.Instance.Pause = false;
    GetComponent<GUITexture>().texture = null;
    transform.FindChild("OK").gameObject.SetActive(false);
  }

  void LoadWarning(TypeWarning tw) {
    warningMessage = true;
    Train.Instance.Pause = true;
    // Language suffix; any language other than FR falls back to "_NL".
    string lang = ScenarioDS.Langue == ScenarioDS.TypeLangue.FR ? "_Fr" : "_NL";
    string resource;
    // Two warnings use mobile-specific sheets; e.g. Red in French loads Textures/14-Rules
    // Sheets/WarningRed_Mobile_Fr, while OverSpeed in Dutch loads Textures/14-Rules
    // Sheets/WarningOverSpeed_NL.
    if (tw == TypeWarning.LateVigilance || tw == TypeWarning.Red) {
      resource = path + "Warning" + tw + "_Mobile" + lang;
    } else {
      resource = path + "Warning" + tw + lang;
    }
    // Resources.Load returns null when nothing exists at that path, leaving a blank sheet while
    // the train stays paused until OK is touched.
    GetComponent<GUITexture>().texture = Resources.Load(resource, typeof(Texture)) as Texture;
    AspectRatioHelper.StrechToScreenMaintainingAspectRatio(GetComponent<GUITexture>());
    transform.FindChild("OK").gameObject.SetActive(true);
  }

  public void GenericWarning(TypeWarning tw) { 
    // None is checked before the lookup because it is the one type never added in Start; a value
    // of -1 skips both the sheet and the penalty.
    if (tw != TypeWarning.None && penalties[tw] != -1) {
      LoadWarning(tw);
      // Unlike the dedicated methods, leaves the penalty active, so repeated calls keep taking
      // points.
      ScoreDS.Decrease(penalties[tw]);
    }
  }
  
  public void BadDoorSide() { 
    // A value of -1 marks this warning as already given; e.g. the first call takes 3 points and
    // sets -1, and later calls do nothing.
    if (badDoorSide != -1) {
      LoadWarning(TypeWarning.BadDoorSide);
      ScoreDS.Decrease(badDoorSide);
      badDoorSide = -1;
    }
  }

  public void DoorOpenAfterDepartureProcedure() {
    if (doorOpenAfterDepartureProcedure != -1) {
      LoadWarning(TypeWarning.DoorOpenAfterDepartureProcedure);
      ScoreDS.Decrease(doorOpenAfterDepartureProcedure);
      doorOpenAfterDepartureProcedure = -1;
    }
  }

  public void DoorOpenBeforeStopMarker() {
    if (doorOpenBeforeStopMarker != -1) {
      LoadWarning(TypeWarning.DoorOpenBeforeStopMarker);
      ScoreDS.Decrease(doorOpenBeforeStopMarker);
      doorOpenBeforeStopMarker = -1;
    }
  }

  public void DoorOpenAfterStopMarker() {
    if (doorOpenAfterStopMarker != -1) {
      LoadWarning(TypeWarning.DoorOpenAfterStopMarker);
      ScoreDS.Decrease(doorOpenAfterStopMarker);
      doorOpenAfterStopMarker = -1;
    }
  }

  public void DoorOpenNotInStation() {
    if (doorOpenNotInStation != -1) {
      LoadWarning(TypeWarning.DoorOpenNotInStation);
      ScoreDS.Decrease(doorOpenNotInStation);
      doorOpenNotInStation = -1;
    }
  }

  public void KlaxonBeforeTunnel() {
    if (klaxonBeforeTunnel != -1) {
      LoadWarning(TypeWarning.KlaxonBeforeTunnel);
      ScoreDS.Decrease(klaxonBeforeTunnel);
      klaxonBeforeTunnel = -1;
    }
  }

  public void LateVigilance() {
    if (lateVigilance != -1) {
      LoadWarning(TypeWarning.LateVigilance);
      ScoreDS.Decrease(lateVigilance);
      lateVigilance = -1;
    }
  }

  public void OverSpeed() {
    // OverSpeed and OverSpeed160KmH have separate once-only fields, so both can fire in one run.
    if (overSpeed != -1) {
      LoadWarning(TypeWarning.OverSpeed);
      ScoreDS.Decrease(overSpeed);
      overSpeed = -1;
    }
  }

  public void OverSpeed160KmH() {
    if (overSpeed160KmH != -1) {
      LoadWarning(TypeWarning.OverSpeed160KmH);
      ScoreDS.Decrease(overSpeed160KmH);
      overSpeed160KmH = -1;
    }
  }

  public void OverSpeedWhenLimited() {
    if (overSpeedWhenLimited != -1) {
      LoadWarning(TypeWarning.OverSpeedWhenLimited);
      ScoreDS.Decrease(overSpeedWhenLimited);
      overSpeedWhenLimited = -1;
    }
  }

  public void Red() {
    if (red != -1) {
      LoadWarning(TypeWarning.Red);
      // The largest default penalty: a full score of 50 drops to 25.
      ScoreDS.Decrease(red);
      red = -1;
    }
  }

  public void StartBeforeAuthorization() {
    if (startBeforeAuthorization != -1) {
      LoadWarning(TypeWarning.StartBeforeAuthorization);
      ScoreDS.Decrease(startBeforeAuthorization);
      startBeforeAuthorization = -1;
    }
  }

  public void StartBeforeDoorClosed() {
    if (statBeforeDoorClosed != -1) {
      LoadWarning(TypeWarning.StartBeforeDoorClosed);
      ScoreDS.Decrease(statBeforeDoorClosed);
      statBeforeDoorClosed = -1;
    }
  }

  public void TrainNotInStation() {
    // Fixed at 20 in code, since this field is not exposed to the inspector.
    if (trainNotInStation != -1) {
      LoadWarning(TypeWarning.TrainNotInStation);
      ScoreDS.Decrease(trainNotInStation);
      trainNotInStation = -1;
    }
  }


}
