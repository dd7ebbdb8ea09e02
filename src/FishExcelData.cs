/*
 * Holds the fish tables loaded from spreadsheet data and answers fight, spawn and notice queries
 * against them. Each table is a serialized field filled in the Inspector or by the Set methods,
 * and the Get methods only read those tables. Most lookups scan a table in order and return the
 * first row whose range contains the input. When no row matches they fall back to 1.0f, or 100 for
 * the escape lookup. Range rows mark an open end with a negative bound, so the same scan handles
 * "up to", "from" and "between" rows. Fish type, size, lure and rank enums are cast to ints and
 * used directly as table indexes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 魚の基本情報
/// </summary>
public class FishExcelData : BaseExcelData
{
	[Header("魚の各行動の割合")]
	[SerializeField]
	private FishActionProbability m_FishActionProbability;
	[Header("魚のサイズ別の食いつき確率_通常")]
	[SerializeField]
	private SelectionSizeProbability[] m_SelectionSizeProbability;
	[Header("魚のサイズ別の食いつき確率_外道")]
	[SerializeField]
	private SelectionSizeProbability[] m_SelectionSizeProbability_Foreign;
	[Header("魚のサイズ別生成確率")]
	[SerializeField]
	private FishSizeProbability[] m_FishSizeProbability;
	[Header("魚の基本情報")]
	[SerializeField]
	private BassFishData[] m_BassFishData;
	[Header("魚別のサイズ確率の情報")]
	[SerializeField]
	private FishDifferentSizeProbability[] m_FishDifferentSizeProbability;
	[Header("魚の暴れる時のライン放出")]
	[SerializeField]
	private FishLineOut[] m_FishLineOut;
	/// <summary>
	/// Source of the range and index tables read by the fight methods below; it must be set before
	/// any of them run.
	/// </summary>
	[Header("ファイト中の魚サイズによる判定数値")]
	[SerializeField]
	private FishFightParameterSet m_FishFightParameterSet;
	/// <summary>
	/// Read only by GetFishNoticeProbability, which indexes its per-size tables by SizeType and its
	/// per-fish table by FishType.
	/// </summary>
	[Header("魚種別気づき確率")]
	[SerializeField]
	private FishNoticeProbability m_FishNoticeProbability;


	//魚の行動の割合
	public FishActionProbability FishActionProbability_
	{
		get
		{
			return m_FishActionProbability;
		}
	}

	//通常時の魚の食いつき確率
	public SelectionSizeProbability[] SelectionSizeProbability
	{
		get
		{
			return m_SelectionSizeProbability;
		}
	}

	//外道用食いつき確率
	public SelectionSizeProbability[] SelectionSizeProbability_Foreign
	{
		get
		{
			return m_SelectionSizeProbability_Foreign;
		}
	}

	//魚の出現確率
	public FishSizeProbability[] FishSizeProbability
	{
		get
		{
			return m_FishSizeProbability;
		}
	}

	//魚の基本情報
	public BassFishData[] BassFishData
	{
		get
		{
			return m_BassFishData;
		}
	}

	//魚ごとの出現サイズ
	public FishDifferentSizeProbability[] FishDifferentSizeProbability
	{
		get
		{
			return m_FishDifferentSizeProbability;
		}
	}

	//魚が暴れた時のライン放出
	public FishLineOut[] FishLineOut
	{
		get
		{
			return m_FishLineOut;
		}
	}

	//ファイト時の魚と釣り竿の判定
	public FishFightParameterSet FishFightParame
	{
		get
		{
			return m_FishFightParameterSet;
		}
	}

	//魚種別気づき確率
	public FishNoticeProbability FishNoticeProbability
	{
		get
		{
			return m_FishNoticeProbability;
		}
	}

	public void SetActionProbabilityParameter(FishActionProbability list)
	{
		// Object-valued tables are stored by reference, unlike the list setters below, which store
		// an array built from the list.
		m_FishActionProbability = list;
	}

	//通常時の魚の食いつき確率
	public void SetSelectionSizeProbability(List<SelectionSizeProbability> list)
	{
		// List.ToArray copies into a new array, so later edits to the caller's list do not reach
		// the stored table.
		m_SelectionSizeProbability = list.ToArray();
	}

	//外道用食いつき確率
	public void SetSelectionSizeProbability_Foreign(List<SelectionSizeProbability> list)
	{
		m_SelectionSizeProbability_Foreign = list.ToArray();
	}

	//魚の出現確率
	public void SetFishSizeProbability(List<FishSizeProbability> list)
	{
		m_FishSizeProbability = list.ToArray();
	}

	//魚の基本情報
	public void SetBassFishData(List<BassFishData> list)
	{
		m_BassFishData = list.ToArray();
	}

	//魚ごとの出現サイズ
	public void SetFishDifferentSizeProbability(List<FishDifferentSizeProbability> list)
	{
		m_FishDifferentSizeProbability = list.ToArray();
	}

	//魚が暴れた時のライン放出
	public void SetFishLineOut(List<FishLineOut> list)
	{
		m_FishLineOut = list.ToArray();
	}

	//ファイト時の魚と釣り竿の判定
	public void SetFishFightParameterSet(FishFightParameterSet list)
	{
		m_FishFightParameterSet = list;
	}

	//魚種別気づき確率
	public void SeFishNoticeProbability(FishNoticeProbability list)
	{
		m_FishNoticeProbability = list;
	}

	/// <summary>
	/// 魚の生成確率を取得
	/// </summary>
	/// <param name="name">確率名</param>
	public FishSizeProbability FindFishSizeProbabilityName(string name)
	{
		// Linear search with ordinal string equality; the first row with a matching name wins, and
		// null means no row has it, so callers must check.
		for(int i = 0; i < m_FishSizeProbability.Length; i++)
		{
			if(m_FishSizeProbability[i].ProbabilityName == name)
			{
				return m_FishSizeProbability[i];
			}
		}
		return null;
	}

	public float GetTensionSpeedCorrection(float Weight)
	{
		// Rows are tried in order and the first match wins. A negative lower bound means "up to
		// and including the upper bound", and a negative upper bound means "from the lower bound
		// upward". Otherwise both bounds are exclusive. With rows {-1,2},{2,5},{5,-1}, weight 2
		// hits row 0 and 3.5 hits row 1. Weight 5 misses row 1 (5 > 5 is false) and hits row 2.
		for(int i = 0; i < m_FishFightParameterSet.TensionSizeSpeed.Length; i++)
		{
			if(m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[0] < 0)
			{
				if(m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[1] >= Weight)return m_FishFightParameterSet.TensionSizeSpeed[i].TensionSizeSpeed;
			}
			else if(m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[1] < 0)
			{
				if(m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[0] <= Weight)return m_FishFightParameterSet.TensionSizeSpeed[i].TensionSizeSpeed;
			}
			else if(m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[0] < Weight && m_FishFightParameterSet.TensionSizeSpeed[i].SizeDecision[1] > Weight)return m_FishFightParameterSet.TensionSizeSpeed[i].TensionSizeSpeed;
		}

		// No matching row, including an empty table, leaves speed uncorrected.
		return 1.0f;
	}

	public float GetHookStrengthCorrection(SchoolChild.SizeType size, BassLure.LureType lure)
	{
		// The nested loops only return when i equals the lure index and j equals the size index.
		// This reads HookSize_Decision[lure].HookStrength[size], and out-of-range indexes fall
		// back to 1.0f instead of throwing.
		for(int i = 0; i < m_FishFightParameterSet.HookSize_Decision.Length; i++)
		{
			for (int j = 0; j < m_FishFightParameterSet.HookSize_Decision[i].HookStrength.Length; j++)
			{
				if(i == (int)lure && j == (int)size)return m_FishFightParameterSet.HookSize_Decision[i].HookStrength[j];
			}
		}
		return 1.0f;
	}

	public float GetPlayerRankSizeCorrection(SchoolChild.SizeType size, GameManager.PlayerRankNum rank)
	{
		// Same indexed lookup as the hook correction, with the outer index taken from the player
		// rank.
		for (int i = 0; i < m_FishFightParameterSet.PlayerRankWaitCorrection.Length; i++)
		{
			for (int j = 0; j < m_FishFightParameterSet.PlayerRankWaitCorrection[i].HookStrength.Length; j++)
			{
				if (i == (int)rank && j == (int)size) return m_FishFightParameterSet.PlayerRankWaitCorrection[i].HookStrength[j];
			}
		}
		return 1.0f;
	}

	public float GetPlayerAttackGaugeCorrection(float rate)
	{
		// Splits the 0 to 1 range into equal buckets, one per row, and returns HookStrength[1] of
		// the first bucket whose upper edge exceeds rate. With four rows the edges are 0.25, 0.5,
		// 0.75 and 1.0, so rate 0.3 picks row 1. Rate 1.0 or above matches no bucket and gives
		// 1.0f. An empty table makes ratio infinite and skips the loop.
		float ratio = 1.0f / m_FishFightParameterSet.PlayerAttackGaugeCorrection.Length;
		for (int i = 0; i < m_FishFightParameterSet.PlayerAttackGaugeCorrection.Length; i++)
		{
			if (ratio * (i +1) > rate) return m_FishFightParameterSet.PlayerAttackGaugeCorrection[i].HookStrength[1];
		}
		return 1.0f;
	}

	public float GetPlayerLineEffectTime(float rate)
	{
		// Only the first row's HookStrength[0] and the last row's HookStrength[1] are used, and
		// Mathf.Lerp clamps rate to 0 to 1. With endpoints 1 and 3, rate 0.5 gives 2 and rate 1.5
		// gives 3. The table needs at least one row.
		return Mathf.Lerp(m_FishFightParameterSet.PlayerLineEffectTime[0].HookStrength[0], m_FishFightParameterSet.PlayerLineEffectTime[m_FishFightParameterSet.PlayerLineEffectTime.Length -1].HookStrength[1], rate);
	}

	public float GetReelWeightChangeRate(float Weight)
	{
		// Same first-match range scan as the tension lookup, returning the row's ReelRate.
		for (int i = 0; i < m_FishFightParameterSet.ReelWeightChange_Rate.Length; i++)
		{
			if (m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[0] < 0)
			{
				if (m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[1] >= Weight) return m_FishFightParameterSet.ReelWeightChange_Rate[i].ReelRate;
			}
			else if (m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[1] < 0)
			{
				if (m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[0] <= Weight) return m_FishFightParameterSet.ReelWeightChange_Rate[i].ReelRate;
			}
			else if (m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[0] < Weight && m_FishFightParameterSet.ReelWeightChange_Rate[i].SizeDecision[1] > Weight) return m_FishFightParameterSet.ReelWeightChange_Rate[i].ReelRate;
		}

		return 1.0f;
	}

	public float GetLifeCorrection(float Weight)
	{
		// Each row has a single threshold: the first row in table order whose SizeDecision is
		// strictly greater than the weight wins. With thresholds 1 and 3, weight 2 gives the
		// second row, and weight 3 or more gives 1.0f.
		for (int i = 0; i < m_FishFightParameterSet.LifeSize_Decision.Length; i++)
		{
			if (m_FishFightParameterSet.LifeSize_Decision[i].SizeDecision > Weight) return m_FishFightParameterSet.LifeSize_Decision[i].Life;
		}
		return 1.0f;
	}

	public float GetComboDamageRate(int combo)
	{
		// Turns the 1-based combo count into an index. Counts past the table end reuse the last
		// entry, and counts of zero or less give 0. With three entries, combo 1 reads [0], combo 5
		// reads [2] and combo 0 gives 0. The end check runs first, so the table must not be empty
		// when combo is positive.
		combo--;
		if (m_FishFightParameterSet.ComboDamageDecision.Length <= combo) return m_FishFightParameterSet.ComboDamageDecision[m_FishFightParameterSet.ComboDamageDecision.Length -1];
		else if (combo < 0)return 0;
		else return m_FishFightParameterSet.ComboDamageDecision[combo];
	}

	public float GetOverAppealProbability(float Weight)
	{
		// Same range scan as the tension lookup; a matched row's Probability is scaled by 100,
		// while the no-match fallback below is returned unscaled.
		for (int i = 0; i < m_FishFightParameterSet.OverAppeal_Probability.Length; i++)
		{
			if (m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[0] < 0)
			{
				if (m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[1] >= Weight) return m_FishFightParameterSet.OverAppeal_Probability[i].Probability * 100.0f;
			}
			else if (m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[1] < 0)
			{
				if (m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[0] <= Weight) return m_FishFightParameterSet.OverAppeal_Probability[i].Probability * 100.0f;
			}
			else if (m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[0] < Weight 
				&& m_FishFightParameterSet.OverAppeal_Probability[i].SizeDecision[1] > Weight) return m_FishFightParameterSet.OverAppeal_Probability[i].Probability * 100.0f;
		}

		return 1.0f;
	}

	public bool FishSizeActive(FishManager.FishType fishType, BaitWindingAreaGenerate.CreateSize createSize)
	{
		// Reports whether the fish type has any size entries for the requested spawn size band; a
		// band not listed in the switch returns false.
		switch(createSize)
		{
			case BaitWindingAreaGenerate.CreateSize.Small:
				if(m_BassFishData[(int)fishType].SmallSize.Length > 0)
				{
					return true;
				}
				break;
			case BaitWindingAreaGenerate.CreateSize.Nomal:
				if(m_BassFishData[(int)fishType].NomalSize.Length > 0)
				{
					return true;
				}
				break;
			case BaitWindingAreaGenerate.CreateSize.Big:
				if(m_BassFishData[(int)fishType].BigSize.Length > 0)
				{
					return true;
				}
				break;				
		}

		return false;
	}
	
	/// <summary>
	/// min starts at Num and max at Monster, so min only moves down and max only moves up. If the
	/// list is empty, or holds nothing above Monster, max stays Monster and min stays Num. The
	/// returned count is the length of the list createSize selects.
	/// </summary>
	public int GetMaxMinCreateSizeAndCount(FishManager.FishType fishType, BaitWindingAreaGenerate.CreateSize createSize, out SchoolChild.SizeType min, out SchoolChild.SizeType max)
	{
		min = SchoolChild.SizeType.Num;
		max = SchoolChild.SizeType.Monster;
		int count = 0;
		// A createSize outside the three cases leaves count at 0 and min and max at their starting
		// values.
		switch(createSize)
		{
			case BaitWindingAreaGenerate.CreateSize.Small:
				for(int i = 0; i < m_BassFishData[(int)fishType].SmallSize.Length; i++)
				{
					min = min > m_BassFishData[(int)fishType].SmallSize[i] ? m_BassFishData[(int)fishType].SmallSize[i] : min;
					max = max < m_BassFishData[(int)fishType].SmallSize[i] ? m_BassFishData[(int)fishType].SmallSize[i] : max;
				}
				count = m_BassFishData[(int)fishType].SmallSize.Length;
				break;

			case BaitWindingAreaGenerate.CreateSize.Nomal:
				for(int i = 0; i < m_BassFishData[(int)fishType].NomalSize.Length; i++)
				{
					min = min > m_BassFishData[(int)fishType].NomalSize[i] ? m_BassFishData[(int)fishType].NomalSize[i] : min;
					max = max < m_BassFishData[(int)fishType].NomalSize[i] ? m_BassFishData[(int)fishType].NomalSize[i] : max;
				}
				count = m_BassFishData[(int)fishType].NomalSize.Length;
				break;

			case BaitWindingAreaGenerate.CreateSize.Big:
				for(int i = 0; i < m_BassFishData[(int)fishType].BigSize.Length; i++)
				{
					min = min > m_BassFishData[(int)fishType].BigSize[i] ? m_BassFishData[(int)fishType].BigSize[i] : min;
					max = max < m_BassFishData[(int)fishType].BigSize[i] ? m_BassFishData[(int)fishType].BigSize[i] : max;
				}
				count = m_BassFishData[(int)fishType].BigSize.Length;
				break;
		}
		return count;

	}

	public int GetEscapeDeepMoveProbability(float life, float Maxlife,float Weight)
	{
		// Life fraction as a whole percent, truncated: life 30 of 120 gives 25, and 119.9 of 120
		// gives 99. Rows are matched on LifeRate with the same open-bound rule as the weight
		// scans. The matched row's size-dependent probability is truncated to int.
		int Rate = (int)((life / Maxlife) * 100);

		for(int i = 0; i < m_FishFightParameterSet.EscapeDeepMove_Probability.Length; i++)
		{
			if(m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[0] < 0)
			{
				if(m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[1] >= Rate)return (int)m_FishFightParameterSet.EscapeDeepMove_Probability[i].GetSizeProbability(Weight);
			}
			else if(m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[1] < 0)
			{
				if(m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[0] <= Rate)return (int)m_FishFightParameterSet.EscapeDeepMove_Probability[i].GetSizeProbability(Weight);
			}
			else if(m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[0] < Rate && m_FishFightParameterSet.EscapeDeepMove_Probability[i].LifeRate[1] > Rate)return (int)m_FishFightParameterSet.EscapeDeepMove_Probability[i].GetSizeProbability(Weight);
		}
		// No matching life band gives 100.
		return 100;
	}

	public float GetFishLifeSubLineCorrection(float life, float Maxlife)
	{
		// Same truncated life percent and range scan as the escape lookup, matched on SizeDecision
		// and returning Probability unscaled.
		int Rate = (int)((life / Maxlife) * 100);

		for(int i = 0; i < m_FishFightParameterSet.SubLineFishLifeCorrection.Length; i++)
		{
			if(m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[0] < 0)
			{
				if(m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[1] >= Rate)return m_FishFightParameterSet.SubLineFishLifeCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[1] < 0)
			{
				if(m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[0] <= Rate)return m_FishFightParameterSet.SubLineFishLifeCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[0] < Rate && m_FishFightParameterSet.SubLineFishLifeCorrection[i].SizeDecision[1] > Rate)return m_FishFightParameterSet.SubLineFishLifeCorrection[i].Probability;
		}
		return 1.0f;
	}

	public float GetFishLifeAttackCorrection(float life, float Maxlife)
	{
		// Identical scan to the sub-line life correction, over its own table.
		int Rate = (int)((life / Maxlife) * 100);

		for(int i = 0; i < m_FishFightParameterSet.AttackFishLifeCorrection.Length; i++)
		{
			if(m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[0] < 0)
			{
				if(m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[1] >= Rate)return m_FishFightParameterSet.AttackFishLifeCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[1] < 0)
			{
				if(m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[0] <= Rate)return m_FishFightParameterSet.AttackFishLifeCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[0] < Rate && m_FishFightParameterSet.AttackFishLifeCorrection[i].SizeDecision[1] > Rate)return m_FishFightParameterSet.AttackFishLifeCorrection[i].Probability;
		}
		return 1.0f;
	}

	public float GetFishWeightSubLineCorrection(float weight)
	{
		// Range scan on the raw weight rather than on a life percent.
		for(int i = 0; i < m_FishFightParameterSet.SubLineFishWeightCorrection.Length; i++)
		{
			if(m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[0] < 0)
			{
				if(m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[1] >= weight)return m_FishFightParameterSet.SubLineFishWeightCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[1] < 0)
			{
				if(m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[0] <= weight)return m_FishFightParameterSet.SubLineFishWeightCorrection[i].Probability;
			}
			else if(m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[0] < weight && m_FishFightParameterSet.SubLineFishWeightCorrection[i].SizeDecision[1] > weight)return m_FishFightParameterSet.SubLineFishWeightCorrection[i].Probability;
		}
		return 1.0f;
	}

	public int GetFishNoticeProbability(float distance, SchoolChild.SizeType sizeType, FishManager.FishType fishType, LureAction.LureShapeStatus ShapeType)
	{
		// The size table picks the distance band by index, and that same index reads the fish's
		// base probability. Both tables must therefore list bands in the same order, and the fish
		// table needs at least as many bands. Bands are exclusive at both ends, so a distance
		// equal to a band edge only matches if some other band covers it.
		if (ShapeType == LureAction.LureShapeStatus.Normal)
		{
			for (int i = 0; i < m_FishNoticeProbability.SizeRangeNoticeCorrection[(int)sizeType].RangeNotices.Length; i++)
			{
				if (m_FishNoticeProbability.SizeRangeNoticeCorrection[(int)sizeType].RangeNotices[i].AppealRange.Min < distance 
					&& m_FishNoticeProbability.SizeRangeNoticeCorrection[(int)sizeType].RangeNotices[i].AppealRange.Max > distance)
				{
					// A fish with zero base chance in this band is never noticed, whatever the
					// size correction adds.
					if (m_FishNoticeProbability.FishRangeNotice[(int)fishType].RangeNotices[i].NoticeProbability == 0.0f) return 0;

					// Base plus size correction, scaled to a percent and truncated: 0.25 and 0.125
					// give 37.
					return (int)((m_FishNoticeProbability.FishRangeNotice[(int)fishType].RangeNotices[i].NoticeProbability 
						+ m_FishNoticeProbability.SizeRangeNoticeCorrection[(int)sizeType].RangeNotices[i].NoticeProbability)* 100.0f);
				}
			}
		}
		else if (ShapeType == LureAction.LureShapeStatus.Big)
		{
			// Big lure shapes use the _Big size table for the band and the correction, but the
			// same per-fish base table.
			for (int i = 0; i < m_FishNoticeProbability.SizeRangeNoticeCorrection_Big[(int)sizeType].RangeNotices.Length; i++)
			{
				if (m_FishNoticeProbability.SizeRangeNoticeCorrection_Big[(int)sizeType].RangeNotices[i].AppealRange.Min < distance 
					&& m_FishNoticeProbability.SizeRangeNoticeCorrection_Big[(int)sizeType].RangeNotices[i].AppealRange.Max > distance)
				{
					if (m_FishNoticeProbability.FishRangeNotice[(int)fishType].RangeNotices[i].NoticeProbability == 0.0f) return 0;

					return (int)((m_FishNoticeProbability.FishRangeNotice[(int)fishType].RangeNotices[i].NoticeProbability
						+ m_FishNoticeProbability.SizeRangeNoticeCorrection_Big[(int)sizeType].RangeNotices[i].NoticeProbability) *100.0f);
				}
			}
		}

		// Other lure shapes, or a distance outside every band, give 0.
		return 0;
	}
}
