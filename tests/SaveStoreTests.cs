/*
 * Drives the save store through DataMgr and GameDataManager. The static constructor sets
 * UNITY_PERSISTENT_DATA_PATH to a temp folder before any instance exists. Each test writes values,
 * checks which file they land in (1_UserData, Mission or Setting), resets the manager's static
 * cache by reflection to act as a restart, then reads back. The folder is created per test
 * instance and deleted afterwards, and tests lock on it because the store's state is static.
 */
using System.Reflection;
using Xunit;

// The save store: DataMgr values go through GameDataManager into files under persistentDataPath.
public class SaveStoreTests : IDisposable
{
    /// <summary>
    /// The Guid gives the folder a name no other run shares.
    /// </summary>
    static readonly string Folder = Path.Combine(Path.GetTempPath(), "save-store-" + Guid.NewGuid().ToString("N"));

    static SaveStoreTests() => Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);

    /// <summary>
    /// Dispose deletes the folder recursively after every test, so each test starts with no files.
    /// </summary>
    public SaveStoreTests() => Directory.CreateDirectory(Folder);

    public void Dispose() => Directory.Delete(Folder, true);

    // A restart of the game: the store forgets what it loaded and reads the files again.
    static void Restart()
    {
        var type = typeof(GameDataManager);
        // Clearing m_IsInit and nulling the three dictionaries forces the next read to reload;
        // without it, reads would come from memory and prove nothing about the files.
        type.GetField("m_IsInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        foreach (var name in new[] { "m_SettingDic", "m_UserDataDic", "m_MissionDic" })
            type.GetProperty(name, BindingFlags.Public | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void ValuesLandInTheirFilesAndReadBackAfterARestart()
    {
        // The lock serialises these tests, which share one folder and GameDataManager's static
        // state.
        lock (Folder)
        {
            DataMgr.SaveInt("Level", 5);
            DataMgr.SaveBool("GuideIsOver", true);
            DataMgr.SaveMission("Task1", "3");
            GameDataManager.Gold = 42;
            GameDataManager.SaveSetting("OpenMusic", false.ToString());

            // The Level key is stored as M1_Level in 1_UserData, while Gold goes to the Setting
            // file rather than with the user data.
            Assert.Contains("M1_Level", File.ReadAllText(Path.Combine(Folder, "1_UserData")));
            Assert.Contains("Task1", File.ReadAllText(Path.Combine(Folder, "Mission")));
            Assert.Contains("Gold", File.ReadAllText(Path.Combine(Folder, "Setting")));

            Restart();
            Assert.Equal(5, DataMgr.GetInt("Level"));
            Assert.True(DataMgr.GetBool("GuideIsOver"));
            Assert.Equal("3", DataMgr.GetMission("Task1"));
            Assert.Equal(42, GameDataManager.Gold);
            // The saved false wins over the default true passed here.
            Assert.False(GameDataManager.GetSettingData("OpenMusic", true));
        }
    }

    [Fact]
    public void ClearingTheMissionDataEmptiesTheUserAndMissionStoresAndKeepsTheSettings()
    {
        lock (Folder)
        {
            DataMgr.SaveInt("Level", 5);
            DataMgr.SaveMission("Task1", "3");
            GameDataManager.Gold = 42;

            // Level and Task1 are cleared in memory and, as the restart shows, on disk, while Gold
            // in Setting survives.
            GameDataManager.ClearMissionDatas();
            Assert.Equal(0, DataMgr.GetInt("Level"));
            Assert.Equal("", DataMgr.GetMission("Task1"));
            Restart();
            Assert.Equal(0, DataMgr.GetInt("Level"));
            Assert.Equal("", DataMgr.GetMission("Task1"));
            Assert.Equal(42, GameDataManager.Gold);
        }
    }

    [Fact]
    public void ADamagedFileStartsEmptyAndIsOverwritten()
    {
        lock (Folder)
        {
            DataMgr.SaveInt("Coins", 7);
            // After the file is overwritten with broken JSON and the game restarts, the store
            // starts empty instead of throwing, so Coins reads 0.
            File.WriteAllText(Path.Combine(Folder, "1_UserData"), "{ not json");
            Restart();
            Assert.Equal(0, DataMgr.GetInt("Coins"));

            // The next save replaces the damaged file, and 9 reads back after another restart.
            DataMgr.SaveInt("Coins", 9);
            Restart();
            Assert.Equal(9, DataMgr.GetInt("Coins"));
        }
    }
}
