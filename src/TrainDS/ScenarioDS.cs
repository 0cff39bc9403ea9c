/*
 * Holds the scenario settings, language, level and duration, as static properties shared by every
 * caller; each one starts at the first member of its enum (FR, DEBUTANT, MIN06) until it is set.
 */
using UnityEngine;


namespace TrainDS {
  public class ScenarioDS  {
    public enum TypeLangue { FR, NL };
    public enum TypeLevel { DEBUTANT, EXPERT };
    public enum TypeTemps { MIN06 = 0, MIN12 = 1 };

    static TypeLangue Lang;
    public static TypeLangue Langue { get{return Lang;} set{Lang = value;} }

    static TypeTemps ScenTemps;
    public static TypeTemps Temps{ get{return ScenTemps;} set{ScenTemps = value;} }

    static TypeLevel ScenLevel;
    public static TypeLevel Level{ get{ return ScenLevel;} set{ ScenLevel = value;} }
  }
}
