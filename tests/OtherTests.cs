/*
 * Runs the app through scripted frames, pointer moves and clicks, then checks its screen lines,
 * world lines and log for pricing, the banner, the block-laying animation and clicks in the anim
 * scene. Screen lines hold a kind, a rectangle and a text, separated by tabs. World lines start
 * with an object's name, and App.Vec reads their numbered fields: 2 as position, 3 as size and 4
 * as angles in degrees. Each test makes its own App and disposes it with using, so no state passes
 * between tests.
 */
namespace CalcHome.Tests;

public class OtherTests
{
    static float Work(App app)
    {
        // Opens the Расчет panel, reads the total shown after the prefix and closes the panel
        // again, so the helper can be called before and after a change in the same app.
        app.Click("Расчет");
        float work = App.Shown(app.Screen(), "Общая стоимость работ: ");
        app.Click("Закрыть");
        return work;
    }

    [Fact]
    public void AWorkPriceChangedInTheEditorChangesTheCostByWhatItShould()
    {
        using var app = App.House();
        float before = Work(app);
        // Two Цены clicks open and close the price editor, and the first Button after the Заливка
        // фундамента label is clicked in between; the assertion below expects that click to raise
        // the work's price by 100.
        app.Click("Цены").ClickAfter("Заливка фундамента", "Button", 1).Click("Цены");
        // 2 * (6 + 10) = 32, 32 * 2.1 = 67.2 and 67.2 * 0.4 = 26.88, so the total must grow by 100
        // * 26.88 = 2688.
        float foundation = 2 * (6 + 10) * 2.1f * 0.4f;
        // Precision 0 rounds both sides to whole numbers before comparing, which absorbs float
        // error in a total of this size.
        Assert.Equal(before + 100 * foundation, Work(app), 0);
    }

    [Fact]
    public void TheBannerChangesItsClickOpensTheShopAndItGoesAway()
    {
        using var app = new App("wwww", new Site());
        // At frame 200 the banner shows bannerAutomate; 120 frames later, at frame 320, it has
        // changed to bannerShkaf.
        app.Do("frames 200");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t[bannerAutomate]"));
        app.Do("frames 120");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t[bannerShkaf]"));
        // One click inside the banner at 300,770 must both log the shop URL and, after 1800 more
        // frames, leave no banner line on the screen.
        app.Do("click 300 770\nframes 1800");
        Assert.DoesNotContain(app.Screen(), l => l.Contains("[banner"));
        Assert.Contains("Application.OpenURL: http://banner-shop.example/", app.Log);
    }

    // Whether a block's middle stands inside an opening, more than half a block from its edges.
    static bool InOpening(string block, string opening)
    {
        // p is the block's position, c the opening's position, s its size, and a its turn about
        // the vertical axis converted from degrees to radians.
        float[] p = App.Vec(block, 2), c = App.Vec(opening, 2), s = App.Vec(opening, 3);
        float a = App.Vec(opening, 4)[1] * MathF.PI / 180, dx = p[0] - c[0], dz = p[2] - c[2];
        // Rotates the ground offset into the opening's frame; at a = 90° this gives along = -dz
        // and across = dx, so a block 0.5 away in z is 0.5 along a turned opening.
        float along = dx * MathF.Cos(a) - dz * MathF.Sin(a), across = dx * MathF.Sin(a) + dz * MathF.Cos(a);
        // Blocks of length 0.01 or less don't count. For an opening 1.1 wide the middle must lie
        // within 0.55 - 0.2 = 0.35 of its centre along the wall and within 0.3 across it.
        return App.Vec(block, 3)[0] > 0.01f && MathF.Abs(along) < s[0] / 2 - 0.2f && MathF.Abs(p[1] - c[1]) < s[1] / 2 && MathF.Abs(across) < 0.3f;
    }

    [Fact]
    public void TheAnimationLaysBlocksInRowsDroppingIntoPlaceAndLeavesTheOpenings()
    {
        using var app = new App("anim");
        app.Do("frames 30");
        string[] falling = app.World().Where(l => l.StartsWith("ShBlock(Clone)")).ToArray();
        // After 30 frames at least one block is above 0.21, higher than the lowest row at 0.2, so
        // blocks are still falling.
        Assert.Contains(falling, b => App.Vec(b, 2)[1] > 0.21f);
        app.Do("frames 600");
        string[] blocks = app.World().Where(l => l.StartsWith("ShBlock(Clone)")).ToArray();
        float[] rows = blocks.Select(b => App.Vec(b, 2)[1]).Distinct().Order().ToArray();
        // Once laying ends, the distinct block heights must be exactly six rows, 0.2 apart from
        // 0.2 to 1.2, compared by Near rather than exact float equality.
        Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.2f }, rows, new Near());
        Assert.All(blocks, b => Assert.True(App.Vec(b, 2)[0] is > -0.3f and < 6.3f && App.Vec(b, 2)[2] is > -0.3f and < 8.3f, b));
        Assert.True(blocks.Length > 300);
        Assert.All(blocks, b => Assert.True(App.Vec(b, 3)[0] <= 0.4f, b)); // a block cut at an opening is no longer than a whole one
        string[] openings = app.World().Where(l => l.StartsWith("DoorWindow")).ToArray();
        Assert.Equal(6, openings.Length);
        // No block middle may lie inside any of the six openings by InOpening's margins.
        Assert.DoesNotContain(blocks, b => openings.Any(o => InOpening(b, o)));
    }

    [Fact]
    public void AClickMakesARoadWhereItWasClicked()
    {
        using var app = new App("anim");
        app.Do("frames 5\npoint 2 0 -3\ndown 0\nup 0\nframes 2");
        // The road lands at the clicked x and z, raised 0.01 above the clicked height of 0.
        Assert.Equal(new[] { 2f, 0.01f, -3f }, App.Vec(app.World().Single(l => l.StartsWith("Road(Clone)")), 2), new Near());
    }

    [Fact]
    public void AClickCyclesTheTextureAndThePageIsAskedForTheSiteName()
    {
        using var app = new App("anim");
        app.Do("frames 5\npoint -3 1 -0.5");
        Assert.EndsWith("\tsample1", app.World().Single(l => l.StartsWith("exLoadTexture")));
        // Two press-and-release pairs over the pointed spot move the texture from sample1 to
        // sample2.
        app.Do("down 0\nup 0\ndown 0\nup 0\nframes 1");
        Assert.EndsWith("\tsample2", app.World().Single(l => l.StartsWith("exLoadTexture")));
        Assert.Contains(app.Screen(), l => l == "Label\t10 10 200 100\t123");
        Assert.Contains("Application.ExternalCall: siteName(Привет мир)", app.Log);
    }
}
