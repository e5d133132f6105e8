using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class EmployeeStars
    {
        /// <summary>
        /// Returns a rating clamped to 0 to 10. A score of 0 makes powerUsage infinite or NaN, and
        /// a gameplayTime of 0 does the same to haven.
        /// </summary>
        public static double calculateStars(int score, int orbsDestroyed, int inSafeHaven, int speedBoosting, int numPowerUps, int gameplayTime)
        {
            // The lower the score the better
            // The higher your safe havens, speed boosts, and powerup usability the better
            //      Safe Haven & Speed boost & usage can be up to 100% of a playthrough (around 600 seconds)
            //      Powerup usage can be around 10 usages max throughout a playthrough
            //      Orb distruction will be about the same for all so don't think about that - too large a variability (up to 5 per second)

            double haven = (double)(inSafeHaven + speedBoosting) / gameplayTime;
            double powerUsage = ((double)(numPowerUps*20) / score);

            double usability = (haven + powerUsage) / 2;

           
            // Example: score 500 and usability 0.4 give a scoreFactor of 5 and a result of 5 × 0.6
            // = 3.
            double scoreFactor = score / 100.0;

            // Both clamp checks test the returned value; a NaN fails the lower one and reads 0.
            double stars = scoreFactor * (1 - usability);
            if (stars >= 10)
                return 10;
            else if (!(stars > 0))
                return 0;
            return stars;
        }
    }
}
