/*
 * Holds five stateless checks that each decide whether a reward is unlocked. A check passes only
 * when its stat reaches the threshold and Guide.IsTrialMode reports that the game is not a trial.
 * Nothing is stored, so every call evaluates the condition again from the value passed in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Unlockable
    {
        /// <summary>
        /// When true this bypasses every threshold but not the trial check; nothing in this class
        /// changes it from false.
        /// </summary>
        bool overrideUnlockableRequirements = false;

        public Unlockable()
        { }
        
        public bool unlockgreen(int totalMultiplayerScore)
        {
            // Every threshold is inclusive, so a total of exactly 1000 unlocks this one.
            if ((totalMultiplayerScore >= 1000 || overrideUnlockableRequirements) && !Guide.IsTrialMode)
            {
                return true;
            }
            return false;
        }

        public bool unlockclassic(int numEnemiesOnScreen)
        {
            if ((numEnemiesOnScreen >= 40 || overrideUnlockableRequirements) && !Guide.IsTrialMode)
            {
                return true;
            }
            return false;
        }

        public bool unlockquiff(int piesSinceEnemiesOnScreen)
        {
            if ((piesSinceEnemiesOnScreen >= 10 || overrideUnlockableRequirements) && !Guide.IsTrialMode)
            {
                return true;
            }
            return false;
        }

        public bool unlockbigorb(int numEnemiesDeleted)
        {
            if ((numEnemiesDeleted >= 1000 || overrideUnlockableRequirements) && !Guide.IsTrialMode)
            {
                return true;
            }
            return false;
        }

        public bool unlocksilence(int numSecondsViewingCredits)
        {
            if ((numSecondsViewingCredits >= 10 || overrideUnlockableRequirements) && !Guide.IsTrialMode)         //Wait until the credits to call this method
            {
                return true;
            }
            return false;
        }
    }
}
