/*
 * Holds the static driving score, starting at SCORE_MAX and lowered by penalty points; Train.Init
 * resets it.
 */
using UnityEngine;

namespace TrainDS {
  public class ScoreDS {

    public const int SCORE_MAX = 50;

    public static int score = SCORE_MAX;
    public static void Decrease(int i) { 
      score -= i;
      score = (score >= 0) ? score : 0;
      Debug.Log("Score decrease of " + i + ", now it's " + score);
    }

    /// <summary>
    /// Does nothing on null and, unlike the int overload, neither clamps at zero nor logs.
    /// </summary>
    public static void Decrease(int? i) { 
      if (i != null) {
        score -= i.Value;
      }
    }

    public static int Score { get { return score; } }
  }
}
