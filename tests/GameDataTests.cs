using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
	[Fact]
	public void CountPageGradesSumsThePageKeysCountedFromOne()
	{
		PlayerPrefs.DeleteAll();
		Assert.Equal(-1, GameData.CountPageGrades(1));
		Assert.Equal(50, GameData.CountPageGrades(-1));
		PlayerPrefs.SetInt("Level10", 4);
		PlayerPrefs.SetInt("Level11", 2);
		PlayerPrefs.SetInt("Level20", 1);
		PlayerPrefs.SetInt("Level21", 3);
		Assert.Equal(3, GameData.CountPageGrades(1));
		Assert.Equal(4, GameData.CountPageGrades(0));
	}
}
