using UnityEngine;
using Xunit;

public class StoryMenuTests : HostTest
{
    [Fact]
    public void J1_SkipFadesTheStoryIntoTheMenu()
    {
        Start("Story");
        Assert.Equal("Crazy Knight..\n..was born in period of prosperity, happiness.", Text("TextStory"));
        Do("click ButtonSkip", "wait 0.2");
        Assert.Equal("Story", Engine.scene);
        Do("wait 1");
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Active("ButtonPlay"));
    }
}
