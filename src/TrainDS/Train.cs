/*
 * Models the train's motion as a lazily created singleton: position abs, speed vit in metres per
 * second and acceleration acc, advanced by Move for fixed test steps or by MoveDelta for per-frame
 * steps. ComputeAcceleration turns a traction step into an acceleration, and air friction applies
 * only while the traction controller index is zero or below. MoveDelta also caps speed at
 * speedLimit km/h and accumulates power and moving time. Init resets motion, flags, totals and the
 * shared ScoreDS score, and the constructor needs Camera.main to exist when Instance is first
 * read.
 */
using UnityEngine;


namespace TrainDS {
  public class Train {

    /// <summary>
    /// Gives 0.07 of deceleration only while the traction controller index is zero or below; under
    /// traction it is zero.
    /// </summary>
    public float Airfriction { get { return ButtonManipulator.Singleton.ControllerTractionIndex <= 0 ? 0.07f : 0f; } }

    float abs=0;
    public float Abs { get { return abs; } set { abs = value; } }

    float vit=0;
    public float Vit { get { return vit; } }

    float acc=0;
    public float Acc { get { return acc; } set { acc = value; } }

    /// <summary>
    /// Also clears every procedure flag and the power and time totals, and resets the global
    /// ScoreDS score to SCORE_MAX; speedLimit is in km/h, and lastTravelTime is left as it is.
    /// </summary>
    public void Init(float speedLimit = 160.0f) {
      abs = 0;
      vit = 0;
      acc = 0;
      this.speedLimit = speedLimit;
      pause = freezeAction = false;
      departureProcedure = innerPassengers = innerStation = loadingStation = innerMarker = afterMarker = tbl = false;
      totalPower = timeMove = 0f;
      ScoreDS.score = ScoreDS.SCORE_MAX;
    }

    private static Train _instance;
    public static Train Instance {
      get {
        // Created on first access; because the constructor reads Camera.main, that first access
        // needs a main camera in the scene.
        return _instance = _instance ?? new Train();
      }
    }

    private Train() {
      Init();

      this.camPosOrigin = Camera.main.transform.position;
    }

    //Pour les tests où l'on fait des pas de 1 seconde constante fixee
    public void Move(float t) {
      // Fixed-step integrator for tests; speed is clamped at zero so braking never makes the train
      // go backwards, and the distance uses the mean of the speeds before and after the step.
      float vit0 = vit;
      vit = vit + (acc-Airfriction)*t;
      vit = Mathf.Max(0, vit);
      abs = abs + (vit0 + vit)/2f*t;
    }

    public float MoveDelta(float t) { //Pour le jeu avec un pas t variant selon les performances du terminal
      float vit0 = vit;
      vit = vit + (acc-Airfriction)*t;
      vit = vit < 0 ? 0 : vit;
      WMaxVit();
      totalPower += DeltaPower(t);
      timeMove += t;
      // Returns the distance for this frame, at the mean of the speeds before and after the step,
      // without updating abs; at standstill it returns 0.
      return vit == 0 ? 0 : (vit0 + vit)/2f*t;
    }

    /// <summary>
    /// Rounds m/s to whole km/h; e.g. 10 m/s gives 36.
    /// </summary>
    public int VitKM { get { return System.Convert.ToInt32(Instance.Vit*3.6f); } }
    public void VitBelow40Km() {
      // Sets the speed to 38 km/h expressed in m/s (38 / 3.6).
      vit = 10.5555555556f;
    }
    public void VitBelow160Km() {
      // Sets the speed to 158 km/h expressed in m/s (158 / 3.6).
      vit = 43.8888888889f;
    }
    public void VitBelowKm() {
      // Lowers the speed by 2 km/h; e.g. 36 km/h (10 m/s) becomes 34 km/h, about 9.44 m/s.
      vit = (Instance.Vit*3.6f - 2)/3.6f;
    }


    #region MODELISATION PHYSIQUE
    const int MASS_TRAIN = 130;
    const float SPEED_MAX = 50f;
    const int TRACTION_PALIERS = 4;
    const float FRICTION_FACTOR = 0.01f;
    public float AccelerationMinWhenBraking = -0.8f; 

    public float ComputeAcceleration(float tractionPalier) {
      if (tractionPalier < 0) {
        // For a negative step, the -0.8 floor is pushed further down in proportion to speed; e.g.
        // step -4 at Vit 25 gives -0.8 - 4*25/50/4 = -1.3.
        return AccelerationMinWhenBraking + tractionPalier * Vit / SPEED_MAX/TRACTION_PALIERS;
      } else {
        // The speed at which traction fades out grows with the step, from 12.5 at step 0 up to 50
        // at step 4.
        float tractionForceZero = (SPEED_MAX/4f) + (SPEED_MAX*3f/4f)*tractionPalier/TRACTION_PALIERS;
        // Acceleration scales with step/4 and falls linearly to zero as Vit nears
        // tractionForceZero, turning negative past it; e.g. step 2 at Vit 10 has a zero point of
        // 31.25 and gives 0.5*21.25/31.25 = 0.34.
        return tractionForceZero > 0 ? tractionPalier/TRACTION_PALIERS * (tractionForceZero - Vit ) / tractionForceZero : 1;
      }
    }

    float Friction { get { return FRICTION_FACTOR*Vit; } }
    /// <summary>
    /// Mass times acceleration plus a speed-proportional friction term; DeltaPower uses it.
    /// </summary>
    float CorrectedTractionForce { get { return MASS_TRAIN * (acc + Friction); } }

    public float vitCheat { get { return Mathf.Sqrt(10f*vit) + Mathf.Pow(vit/21f, 4); } }

    #endregion

    public override string ToString () {
      return string.Format ("Acc: {0}, Vit: {1}, Abs: {2}", acc, vit, abs);
    }

    #region Camera related
    /// <summary>
    /// Main camera position captured once at construction; Init does not refresh it.
    /// </summary>
    Vector3 camPosOrigin;
    public Vector3 CamPosOrigin { get { return camPosOrigin; } }
    #endregion Camera related

    /// <summary>
    /// Converts km/h to m/s by dividing by 3.6; MeterToKm multiplies by 3.6.
    /// </summary>
    float KmToMeter(float km) { return km/3.6f; }
    float MeterToKm(float meter) { return meter*3.6f; }  

    #region Procédure de départ
    bool pause, freezeAction, departureProcedure, innerPassengers, innerStation, loadingStation, innerMarker, afterMarker;
    public bool Pause { get { return pause; } set { pause = value; } }
    public bool FreezeAction { get { return freezeAction; } set { freezeAction = value; } }
    public bool DepartureProcedure { get { return departureProcedure; } set { departureProcedure = value; } }
    public bool FirstStation { get { return innerStation; } set { innerStation = value; } }
    public bool InnerPassengers { get { return innerPassengers; } set { innerPassengers = value; } }
    public bool LoadingStation { get { return loadingStation; } set { loadingStation = value; } }
    public bool InnerMarker { get { return innerMarker; } set { innerMarker = value; } }
    public bool AfterMarker { get { return afterMarker; } set { afterMarker = value; } }
    bool tbl;
    public bool TBL { get { return tbl; } set { tbl = value; } }

    int lastTravelTime;
    public int LastTravelTime { get { return lastTravelTime; } set { lastTravelTime = value; } }

    #endregion Procédure de départ

    #region Vitesse Max
    float speedLimit;
    /// <summary>
    /// Compares the rounded km/h against the limit; when over, it asks the traction controller
    /// object to reset its index and then clamps vit to the limit converted to m/s.
    /// </summary>
    void WMaxVit() {
      if (VitKM > speedLimit) {
        // always make sure that the engine is off
        GameObject.Find("BoutonManipulateur").SendMessage("AccIndexReset", SendMessageOptions.DontRequireReceiver);
        vit = KmToMeter(speedLimit);
        Debug.Log("Speed blocked to: " + VitKM);
      }
    }
    #endregion

    #region Cheat Round
    float totalPower;
    /// <summary>
    /// Zero unless the traction index is above zero; otherwise speed times corrected force, divided
    /// by 3600 and scaled by t, and MoveDelta adds this to totalPower each frame.
    /// </summary>
    public float DeltaPower(float t=1) { return ButtonManipulator.Singleton.ControllerTractionIndex <= 0 ? 0 : vit * CorrectedTractionForce / 3600f * t; }

    float timeMove;
    public float TotalPower { get { return totalPower; } set { totalPower = value; } }
    public float TimeMove { get { return timeMove; } set { timeMove = value; } }
    #endregion
  }
}
