// Plain stand-in for the AdTrial rewarded-ad service, written for this project from its callers.
// There is no AdTrial network here, so it is not available; a test may switch it on and pick the answer.
using System;

namespace Adtrial
{
    public class AdTrial
    {
        public enum Answer { Rewarded, NoReward, NoAd }

        public static readonly AdTrial Instance = new AdTrial();

        public static event Action OnAdRewarded;
        public static event Action OnAdNoReward;
        public static event Action OnNoAdAvailable;

        public bool Available;
        public Answer NextAnswer = Answer.Rewarded;

        public bool CheckAd() { return Available; }

        public bool RequestAd()
        {
            if (!Available)
            {
                return false;
            }
            switch (NextAnswer)
            {
                case Answer.Rewarded: OnAdRewarded?.Invoke(); break;
                case Answer.NoReward: OnAdNoReward?.Invoke(); break;
                default: OnNoAdAvailable?.Invoke(); break;
            }
            return true;
        }
    }
}
