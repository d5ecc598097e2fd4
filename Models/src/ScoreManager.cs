/*
 * Loads a score table from ScoreTable.json and maps a score to its table entry, caps scores and
 * levels at the table's top, and draws random scores around a level's threshold. Entries must be
 * in ascending ThresholdScore order, because GetItem stops at the first threshold above the score.
 * Start must run before any other member, since they all read ScoreTable.
 */
using Common;
using System;
using System.Linq;

namespace Models
{
	public class ScoreItem
	{
		public int ThresholdScore { get; set; }
		public int ScoreLevel { get; set; }
		public int UpScore { get; set; }
		public string Name { get; set; }
	}

	public class ScoreManager : Singleton<ScoreManager>
	{
        public ScoreItem[] ScoreTable { get; private set; }

        public int MinScore
        {
			// No lower clamp exists: ClampScore only caps the top.
			get { return Int32.MinValue; }
        }

		public int MaxScore
		{
			get
			{
				ScoreItem item = ScoreTable.Last();
				// Top of the last band: threshold 3000 with UpScore 500 gives 3499.
				return item.ThresholdScore + item.UpScore - 1;
			}
		}

		public void Start()
		{
			ScoreTable = Singleton<ConfigManager>.Instance.Get<ScoreItem[]>("ScoreTable.json");
		}

		public void Stop()
		{

		}

		public ScoreItem GetItem(int score)
		{
			for (int i = 0; i < ScoreTable.Length; i++)
            {
				ScoreItem item = ScoreTable[i];
				// With thresholds 0, 1000, 2000, score 1500 stops at index 2 and returns index 1;
				// a score below the first threshold returns the first item.
				if (score < item.ThresholdScore)
				{
					if (i > 0)
					{
						return ScoreTable[i - 1];
					}
					return item;
				}
			}
			return ScoreTable.Last();
		}

		public int ClampScore(int score)
		{
			if (score > MaxScore)
			{
				score = MaxScore;
			}
			return score;
		}

		public void ClampScore(ref int score)
		{
			score = ClampScore(score);
        }

		public int ClampScoreLevel(int scoreLevel)
		{
			// Only the top is capped; negative levels pass through unchanged.
			if (scoreLevel > ScoreTable.Length - 1)
			{
				scoreLevel = ScoreTable.Length - 1;
			}
			return scoreLevel;
		}

		public void ClampScoreLevel(ref int scoreLevel)
		{
			scoreLevel = ClampScoreLevel(scoreLevel);
		}

		public int RandScore(int level, float fluctuation)
		{
			// level must be a valid table index; with threshold 1000 and fluctuation 0.1, a draw
			// of 0.05 gives 1050, before capping at MaxScore.
			int score = (int)Math.Round(ScoreTable[level].ThresholdScore * (1 + SafeRandom.Instance.Next(-fluctuation, fluctuation)));
			return ClampScore(score);
		}
	}
}
