using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void Start_OpensMainMenuWithSavedSkinAndMusic()
    {
        using var game = new Game();
        string screen = game.Host.Screen();
        Assert.StartsWith("panels: Main", screen);
        Assert.Contains("player: [Luke_jump]", screen);
        Assert.Equal(Consts.BGMain, AudioManager.Instance.bgAudio.clip.name);
        Assert.True(AudioManager.Instance.bgAudio.isPlaying);
    }
}
