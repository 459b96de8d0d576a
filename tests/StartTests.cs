namespace CalcHome.Tests;

public class StartTests
{
    [Fact]
    public void SplashCoversTheScreenThenTheMainSceneComesUp()
    {
        var o = App.Run("frames 1\nscreen\nworld\nframes 200\nscreen\nworld\n", "begin");
        string[] b = o.Blocks;
        Assert.Equal("Texture\t0 0 1280 800\t[begin]\n", b[0]);
        Assert.Contains("Begin\t", b[1]);
        Assert.DoesNotContain("Main\t", b[1]);
        Assert.Contains("LoadLevel: wwww", o.Log);
        Assert.Contains("Main\t", b[3]);
        Assert.Contains("Pointer\t8\t", b[3]);
        Assert.DoesNotContain("Begin\t", b[3]);
        Assert.Contains("Button\t", b[2]);
    }
}
