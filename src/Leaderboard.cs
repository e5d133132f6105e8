/*
 * Keeps a ten-place high-score table keyed by rank 1 to 10, where each entry holds a name and a
 * score stored as text. The table is filled either with defaults by the constructor or rank by
 * rank from saved entries. It is then read for display and updated when a game ends. Inserting a
 * score shifts the lower ranks down one place and drops the old rank 10.
 */
using System;
using System.Collections.Generic;

namespace PieCollect
{
    class Leaderboard
    {

        //the list containing all scores
        Dictionary<int, string[]> leaderboard;

        public Leaderboard(bool flagCreation)
        {
            leaderboard = new Dictionary<int, string[]>();

            if (flagCreation)
            {
                // Default scores fall by 100 per rank: rank 1 gets 1000 and rank 10 gets 100.
                for (int i = 1; i <= 10; i++)
                {
                    string[] temp = new string[2];
                    temp[0] = "AAA";
                    temp[1] = (1100 - (i * 100)).ToString();
                    leaderboard.Add(i, temp);
                }
            }
        }

        //used to create leaderboard dictionary by file entry
        public void createLeaderboardByEntry(int rank, string name, string score)
        {
            string[] temp = new string[2];
            temp[0] = name;
            temp[1] = score;
            // Dictionary.Add throws if the rank is already present, so each rank can be loaded
            // only once.
            leaderboard.Add(rank, temp);
        }

        public string[] getTopScores()
        {
            // There are eleven slots so that each index matches its rank; index 0 stays null.
            string[] array = new string[11];
            for (int i = 1; i <= 10; i++)
            {
                string[] temp = new string[2];
                // TryGetValue replaces temp with the stored array, so every rank from 1 to 10 must
                // exist for temp[0] to be readable.
                leaderboard.TryGetValue(i, out temp);
                array[i] = temp[0]+" "+temp[1];

            }
            return array;
        }

        //used on the gameover screen to show if the player has score
        public bool enterNewScore(int newScore, string name, bool enterInDictionary)
        {
            bool flagGreatest=false;

            for(int i = 1; i <= 10; i++)
            {
                string[] temp = new string[2];
                leaderboard.TryGetValue(i, out temp);
                int score = Int32.Parse(temp[1]);

                // Ranks are scanned from the top, so the first rank whose score is equal or lower
                // is taken, and a tie places the new score above the old one. With the default
                // table, 650 fails against rank 4 (700) and lands at rank 5 (600).
                if (newScore >= score)
                {
                    flagGreatest = true;
                    if (enterInDictionary)
                    {
                        string[] newEntry = new string[2];
                        adjustDictionary(i);
                        leaderboard.Remove(i);
                        newEntry[0] = name;
                        newEntry[1] = newScore.ToString();
                        leaderboard.Add(i, newEntry);
                    }
                    return flagGreatest;
                }
            }
            return flagGreatest;
        }
        
        //shifts the scores below a rank down by one
        private void adjustDictionary(int indexToFree)
        {
            // Runs from the bottom up so each entry is copied before it is overwritten; for rank 3
            // this moves 9 to 10, down to 3 to 4, and discards the old rank 10.
            for (int i = 10; i > indexToFree; i--)
            {
                string[] temp = new string[2];
                leaderboard.TryGetValue(i - 1, out temp);
                leaderboard.Remove(i);
                leaderboard.Add(i, temp);
            }
        }

    }
}
