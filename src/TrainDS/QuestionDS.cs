/*
 * Keeps static question-round state: a current index, checked against a fixed total to tell
 * whether more questions remain, and a score that starts at QUESTIONS_MAX and is lowered by
 * penalties.
 */
using UnityEngine;

namespace TrainDS {
  public class QuestionDS {

    public const int QUESTIONS_MAX = 10;
    public const int QuestionTotal = 3;

    static int QuestionCurrentIndex;
    public static int QuestionCurrent { 
      get { return QuestionCurrentIndex; }
      set { QuestionCurrentIndex = value; }
    }

    public static bool HasNext() {
      // Only an index exactly equal to QuestionTotal counts as finished.
      return QuestionCurrent != QuestionTotal;
    }

    private static int score = QUESTIONS_MAX;
    public static void Decrease(int i) { 
      score -= i;
      // Clamps at zero; e.g. score 2 minus 5 gives 0.
      score = (score >= 0) ? score : 0;
      Debug.Log("Score question decrease of " + i + ", now it's " + score);
    }

    public static int Score { get { return score; } }

    public static void ResetScore() {
      score = QUESTIONS_MAX;
    }

  }
}
