/*
 * Each frame checks the driving and door rules against the Train singleton, the Door and the
 * SpeedLimitInfo. It runs two multicast delegate chains whose handlers are called in the order
 * they were added. A speed violation shows a warning through WarningMessages, calls VitBelowKm and
 * resets the lever. A door violation shows a warning and closes the doors.
 */
using UnityEngine;

public class WarningMessageAlert : MonoBehaviour {

	
	public delegate void WarningMessage();

	private WarningMessage WMessage;
	private WarningMessage WMessageDoor;

	private Door door;
	private SpeedLimitInfo sli;
	void Start() {

		// Both objects are found by path once; if either is missing, GetComponent is called on
		// null and throws.
		door = GameObject.Find("GUI/Door").GetComponent<Door> ();
		sli = GameObject.Find("GUI/SpeedLimitInfo").GetComponent<SpeedLimitInfo> ();

		// Setting null first and then adding handlers fixes the call order used in Update.
		WMessage = null;
		WMessage += new WarningMessage (WOverSpeed);
		WMessage += new WarningMessage (WOverSpeed160KmH);
		WMessage += new WarningMessage (WStartBeforeAuthorization);

		WMessageDoor = null;
		WMessageDoor += new WarningMessage (WStartBeforeDoorClosed);
		WMessageDoor += new WarningMessage (WBadDoorSide);
		WMessageDoor += new WarningMessage (WDoorOpenAfterDepartureProcedure);
		WMessageDoor += new WarningMessage (WDoorOpenNotInStation);
		WMessageDoor += new WarningMessage (WDoorOpenBeforeStopMarker);
		WMessageDoor += new WarningMessage (WDoorOpenAfterStopMarker);

	}

	// Update is called once per frame
	void Update () {
		// A chain with no handlers is null, so each chain is tested before it is invoked.
		if (WMessage != null) {
			WMessage();
		}
		if (WMessageDoor != null) {
			WMessageDoor();
		}
	}


	private void CloseDoor (){
		// SendMessage reaches Door's private Init by name and runs before the next check, so later
		// handlers in the chain already see the doors closed.
		GameObject.Find("GUI/Door").SendMessage("Init",SendMessageOptions.DontRequireReceiver);
	}

	private void WOverSpeed() {

		// The limit is inclusive: at 40 km/h or more under the 40 sign this fires, and it also
		// forces a TBL stop when TBL is set.
		if(sli.typeChangeTo == SpeedLimitInfo.TypeChangeTo.Speed40 && TrainDS.Train.Instance.VitKM >= 40){

			Debug.Log("OverSpeed");
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.OverSpeed);
			TrainDS.Train.Instance.VitBelowKm();
			GameObject.Find("GUI/BoutonManipulateur").SendMessage("AccIndexReset",SendMessageOptions.DontRequireReceiver);
			if(TrainDS.Train.Instance.TBL)
			{
				GameObject.Find("GUI/TBL").SendMessage("StopForced",SendMessageOptions.DontRequireReceiver);
			}
		}

	}

	private void WOverSpeed160KmH() {
		
		// Fires at 160 km/h or more, but only while the 160 sign is shown.
		if(sli.typeChangeTo == SpeedLimitInfo.TypeChangeTo.Speed160 && TrainDS.Train.Instance.VitKM >= 160){
			
			Debug.Log("OverSpeed160KmH");
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.OverSpeed160KmH);
			TrainDS.Train.Instance.VitBelowKm();
			GameObject.Find("GUI/BoutonManipulateur").SendMessage("AccIndexReset",SendMessageOptions.DontRequireReceiver);
		}
		
	}

	void WStartBeforeAuthorization() {
		
			// Vit is compared with exactly 0. After the first warning the handler removes itself,
			// because an equal delegate with the same target and method matches, so it warns only
			// once.
			if( TrainDS.Train.Instance.DepartureProcedure && TrainDS.Train.Instance.Vit!=0)
		{
			Debug.Log("StartBeforeAuthorization");
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.StartBeforeAuthorization);
			WMessage -= new WarningMessage (WStartBeforeAuthorization);
		}
	}

	private void WStartBeforeDoorClosed() {
		if (!door.IsClose && !TrainDS.Train.Instance.DepartureProcedure)
		{
				// This catches moving with the doors open at the first station or a loading
				// station before departure starts.
				if ( TrainDS.Train.Instance.FirstStation || (TrainDS.Train.Instance.LoadingStation) )
				{
					if(TrainDS.Train.Instance.Vit != 0)
					{
					WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
					wm.GenericWarning (WarningMessages.TypeWarning.StartBeforeDoorClosed);
					CloseDoor();
					}
				}
		}
	}


	private void WBadDoorSide() {
		
		// Opening on the right while stopped at a loading station is the wrong side, and it runs
		// before the marker checks. For example, with the right side open, the train stopped and
		// no marker set, only BadDoorSide is shown, because the doors are already closed when the
		// marker checks run.
		if(door.IsRight && TrainDS.Train.Instance.LoadingStation && TrainDS.Train.Instance.Vit == 0)
		{
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.BadDoorSide);
			CloseDoor();
		}
	}

	private void WDoorOpenAfterDepartureProcedure() {
		
		// Once departure has started, any open door is closed.
		if(!door.IsClose &&	TrainDS.Train.Instance.DepartureProcedure)
		{
			Debug.Log("WDoorOpenAfterDepartureProcedure");
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.DoorOpenAfterDepartureProcedure);
			CloseDoor();
		}
	}
	private void WDoorOpenNotInStation() {
		
		// Doors opened anywhere other than the first station or a loading station are closed.
		if(!door.IsClose &&	!TrainDS.Train.Instance.FirstStation && !TrainDS.Train.Instance.LoadingStation)
		{
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.DoorOpenNotInStation);
			CloseDoor();
		}
	}

	private void WDoorOpenBeforeStopMarker() {
		
		// The before and after cases differ only in AfterMarker. Both set InnerMarker, which stops
		// either from firing again and meets the condition Door.Left checks before spawning the
		// loading animation.
		if(!door.IsClose &&	TrainDS.Train.Instance.LoadingStation && TrainDS.Train.Instance.Vit == 0 && !TrainDS.Train.Instance.InnerMarker && !TrainDS.Train.Instance.AfterMarker)
		{
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.DoorOpenBeforeStopMarker);
			TrainDS.Train.Instance.InnerMarker = true;
			Debug.Log("WDoorOpenBeforeStopMarker");
			CloseDoor();
		}
	}

	private void WDoorOpenAfterStopMarker() {
		
		if(!door.IsClose &&	TrainDS.Train.Instance.LoadingStation && TrainDS.Train.Instance.Vit == 0 && !TrainDS.Train.Instance.InnerMarker && TrainDS.Train.Instance.AfterMarker)
		{
			WarningMessages wm = GameObject.Find("WarningMessages").GetComponent<WarningMessages>();
			wm.GenericWarning (WarningMessages.TypeWarning.DoorOpenAfterStopMarker);
			TrainDS.Train.Instance.InnerMarker = true;
			Debug.Log("WDoorOpenAfterStopMarker");
			CloseDoor();
		}
	}
}
