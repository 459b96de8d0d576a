/*
 * After one frame only the splash texture is on the screen; after 200 frames the main scene
 * replaces it.
 */
namespace CalcHome.Tests;

public class StartTests
{
    [Fact]
    public void SplashCoversTheScreenThenTheMainSceneComesUp()
    {
        using var app = new App("begin");
        app.Do("frames 1");
        // The splash is a single 1280 by 800 texture and the only screen line.
        Assert.Equal(new[] { "Texture\t0 0 1280 800\t[begin]" }, app.Screen());
        Assert.Contains(app.World(), l => l.StartsWith("Begin\t"));
        app.Do("frames 200");
        string[] world = app.World();
        Assert.Contains(world, l => l.StartsWith("Main\t"));
        Assert.Contains(world, l => l.StartsWith("Pointer\t8\t"));
        Assert.DoesNotContain(world, l => l.StartsWith("Begin\t"));
        Assert.Contains(app.Screen(), l => l.StartsWith("Button\t590 5 100 20\tРасчет"));
    }
}
