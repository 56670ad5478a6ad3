using UnityEngine;

/// <summary>
/// Achievements are PlayerPrefs ints "Achievement_N", 1 when unlocked. Sits beside the
/// LevelStatisticsManager, whose level records it reads.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
	public const int numberOfAchievements = 3;
	
	// Visit us
	public void Achievement_1()
	{
		Unlock(1);
	}
	
	// 2: every level has a star; 3: every level has all its stars.
	public void AchievementCheck()
	{
		LevelStatisticsManager levelStatisticsManager = GetComponent<LevelStatisticsManager>();
		int fewestStars = StaticValues.maxStars;
		for (int i = 1; i < levelStatisticsManager.levels.Count; i++)
		{
			int stars = levelStatisticsManager.ReadStatisticField(LevelStatisticsManager.StatisticsMap.Stars, i);
			if (stars < fewestStars) fewestStars = stars;
		}
		
		if (fewestStars > 0) Unlock(2);
		if (fewestStars == StaticValues.maxStars) Unlock(3);
	}
	
	public void ResetAchievements()
	{
		for (int i = 1; i <= numberOfAchievements; i++)
		{
			PlayerPrefs.SetInt(StaticValues.achievement + i, 0);
		}
		PlayerPrefs.Save();
	}
	
	private void Unlock(int achievement)
	{
		PlayerPrefs.SetInt(StaticValues.achievement + achievement, 1);
		PlayerPrefs.Save();
	}
}
