using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine's state is static

public class GameTests
{
    public GameTests() // each test starts with no saved progress and no ad
    {
        PlayerPrefs.DeleteAll();
        Ad.interstitial = null;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.acceleration = Vector3.zero;
    }

    static void Do(params string[] commands) { foreach (string command in commands) Program.Command(command); }

    [Fact]
    public void BootsToTheMenu()
    {
        Program.Start(0);
        Loading_Manager loader = UnityEngine.Object.FindObjectOfType<Loading_Manager>();
        Assert.True(loader.Loading_Screen.activeSelf);
        Assert.True(Ad.interstitial.IsLoaded());
        Do("wait 1.9");
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIManager>());
        Do("wait 0.2");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<UIManager>());
        Assert.True(loader != null);
        Assert.False(loader.Loading_Screen.activeSelf);
        Assert.False(loader.Button_Screen.activeSelf);
        Assert.NotNull(loader.GetComponent<Ad>());
    }
}
