/*
 * Opens the default house's editing menu and checks that drawing, placing, editing, deleting, view
 * switches, the camera, the foundation and the roof change the world and the cost panel as
 * expected. Pointer scripts name world points, and the two wall faces used sit at z -0.19 and x
 * 6.19 around a wall 0.375 thick. World lines are read by name, their second field as a layer and
 * their sixth as transparency. Numbers shown in the cost panel's sections are compared with values
 * worked out from the world lines.
 */
using System.Globalization;

namespace CalcHome.Tests;

public class WorkTests
{
    // The default house in the work menu, with that element chosen.
    static App Work(params string[] clicks)
    {
        App app = App.House();
        app.Click("Редактировать");
        foreach (string c in clicks) app.Click(c);
        return app;
    }

    /// <summary>
    /// Single throws unless exactly one line matches, and the appended tab keeps Block4 from also
    /// matching Block40.
    /// </summary>
    static string One(App app, string name) => app.World().Single(l => l.StartsWith(name + "\t"));
    /// <summary>
    /// The invariant culture parses "0.15" with a dot on any machine locale.
    /// </summary>
    static float Alpha(string line) => float.Parse(line.Split('\t')[5], CultureInfo.InvariantCulture);

    internal static void Drag(App app, string from, string to) =>
        app.Do($"point {from}\nframes 2\ndown 0\nframes 10\npoint {to}\nframes 10\nup 0\nframes 5");

    [Fact]
    public void AWallDrawnFromAWallIn3DStandsWhereItWasDrawn()
    {
        using var app = Work("Стена: Кирпич красный");
        // The button is held while the pointer moves, so the length label Д:3.8 is checked before
        // release.
        app.Do("point 3 1.35 -0.19\nframes 2\ndown 0\nframes 2\npoint 3 -0.59 -4\nframes 5");
        Assert.Contains(app.Screen(), l => l.EndsWith("\tД:3.8"));
        app.Do("up 0\nframes 5");
        string wall = One(app, "Block8");
        Assert.Equal("11", wall.Split('\t')[1]);
        // The asserted values fit a span from z -0.2 to -4: length 3.8, middle -2.1, and a height
        // of 2.7 centred at 1.35.
        Assert.Equal(new[] { 3f, 1.35f, -2.1f }, App.Vec(wall, 2));
        Assert.Equal(new[] { 3.8f, 2.7f, 0.375f }, App.Vec(wall, 3));
    }

    [Fact]
    public void AWallDrawnOnTheGroundIn2DStandsWhereItWasDrawn()
    {
        using var app = Work("Стена: Кирпич красный", "2D");
        app.Do("point 5.5 -0.59 5\nframes 3");
        string pointer = One(app, "Pointer");
        // 6 - 0.375 / 2 = 5.8125, the inner face of the wall at x 6.
        Assert.Equal(5.8125f, App.Vec(pointer, 2)[0], 3); // snapped to the right wall's face
        Assert.Equal(90f, App.Vec(pointer, 4)[1]);
        app.Do("point 4.3 -0.59 5\nframes 3"); // the probe rays run level at the floor's height, so a wall 1.5 m off is found
        Assert.Equal(5.8125f, App.Vec(One(app, "Pointer"), 2)[0], 3);
        Drag(app, "-4 -0.59 2", "-4 -0.59 7"); // more than 3 m from the walls, so not snapped
        string wall = One(app, "Block8");
        // A drag from z 2 to z 7 gives a wall 5 long centred at 4.5 and turned 90°.
        Assert.Equal(new[] { -4f, 1.35f, 4.5f }, App.Vec(wall, 2));
        Assert.Equal(5f, App.Vec(wall, 3)[0]);
        Assert.Equal(90f, App.Vec(wall, 4)[1]);
    }

    // A number of the cost panel's section.
    static float Panel(App app, string section, string after, string prefix) => App.Shown(app.CostSection(section), prefix, after);

    /// <summary>
    /// The wall volume shown after Работы по монтажу кирпича in the Этаж1 section.
    /// </summary>
    static float BrickVolume(App app) => Panel(app, "Этаж1", "Работы по монтажу кирпича", "объем стен: ");

    [Fact]
    public void AWindowClickedOntoAWallIsJoinedToItAndTakenOffItsVolume()
    {
        using var app = Work();
        float before = BrickVolume(app);
        app.Click("Окно").Do("point 1.5 1.35 -0.19\nframes 2\ndown 0\nframes 2\nup 0\nframes 5");
        string window = One(app, "DoorWin7");
        // Depth 0.475 is the wall's 0.375 plus 0.1.
        Assert.Equal(new[] { 1.1f, 1.2f, 0.475f }, App.Vec(window, 3));
        // Clicked on the face at z -0.19, the window is placed at z 0.
        Assert.Equal(0f, App.Vec(window, 2)[2]);
        // 0.375 * 1.1 * 1.2 = 0.495 less brick volume, checked to three decimals.
        Assert.Equal(0.375f * 1.1f * 1.2f, before - BrickVolume(app), 3);
    }

    [Fact]
    public void ADoorClickedOntoAWallAtNinetyDegreesLandsWhereClicked()
    {
        using var app = Work("Дверь");
        app.Do("point 6.19 1.35 8.5\nframes 2\ndown 0\nframes 2\nup 0\nframes 5");
        string door = One(app, "DoorWin7");
        Assert.Equal(90f, App.Vec(door, 4)[1]);
        Assert.Equal(8.5f, App.Vec(door, 2)[2], 1);
    }

    [Fact]
    public void APlateIsLaidOnTheFirstFloor()
    {
        using var app = Work("Плита");
        Assert.Equal("9", One(app, "Grid").Split('\t')[1]); // the grid shows on the floor, where a click lands
        app.Do("point 3 2.7 5\nframes 2\ndown 0\nframes 2\nup 0\nframes 5");
        string plate = One(app, "Plate13");
        // Compares only x and z; Where drops index 1, the height.
        Assert.Equal(new[] { 3f, 5f }, App.Vec(plate, 2).Where((_, i) => i != 1));
        // The count of Plate objects includes the new one.
        Assert.Equal(13, app.Objects("Plate").Length);
    }

    [Fact]
    public void AWallIsMovedByDraggingAndLengthenedByItsMarker()
    {
        using var app = Work("Править");
        Drag(app, "1.5 1.35 -0.19", "2 -0.59 -3");
        Assert.Equal(new[] { 2f, 1.35f, -3f }, App.Vec(One(app, "Block4"), 2));

        // A click on the moved wall's face at z -3.19 brings up its end marker.
        app.Do("point 3 1.35 -3.19\nframes 2\ndown 0\nup 0\nframes 20");
        Assert.Equal(new[] { 5f, 1.35f, -3f }, App.Vec(One(app, "MarkerLeft"), 2));
        Drag(app, "5 2.9 -3", "8 -0.59 -3");
        string wall = One(app, "Block4");
        Assert.Equal(9f, App.Vec(wall, 3)[0], 3);
        // The left end at 2 - 3 = -1 stays where it is, while the marker end moves from 5 to 8, so
        // the length becomes 9 and the middle 3.5.
        Assert.Equal(3.5f, App.Vec(wall, 2)[0], 3);
    }

    [Fact]
    public void AWindowIsResizedByDragging()
    {
        using var app = Work("Править", "Окно", "Размер");
        Drag(app, "3 1.62 -0.24", "4 2.2 -0.24");
        float[] size = App.Vec(One(app, "DoorWin1"), 3);
        Assert.True(size[0] > 1.5f && size[1] > 1.5f, string.Join(" ", size));
        // Resizing doesn't move the window, and the other window keeps its size.
        Assert.Equal(new[] { 3f, 1.62f, 0f }, App.Vec(One(app, "DoorWin1"), 2));
        Assert.Equal(new[] { 1.1f, 1.2f, 0.475f }, App.Vec(One(app, "DoorWin2"), 3));
    }

    [Fact]
    public void APlateIsTurnedByNinetyDegrees()
    {
        using var app = Work("Плита", "Править", "Поворот 90°");
        app.Do("point 2.5 2.81 5\nframes 2\ndown 0\nframes 1\nup 0\nframes 3");
        Assert.Equal(180f, App.Vec(One(app, "Plate9"), 4)[1]);
    }

    [Fact]
    public void AWallAWindowAndAPlateAreDeletedTheirDataZeroed()
    {
        using var site = new Site();
        using var app = App.House(site);
        app.Click("Редактировать").Click("Удалить");
        app.Do("point 6.19 1 8\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Empty(app.Objects("Block6"));
        app.Click("Окно").Do("point 3 1.62 -0.24\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Empty(app.Objects("DoorWin1"));
        app.Click("Плита").Do("point 5.5 2.81 5\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Empty(app.Objects("Plate12"));
        app.Type("Проект:", "deleted").Click("Сохранить на сайт").Wait();
        string data = site.File_("projects", "1234", "deleted"), blocks = data.Split("fElement+")[0];
        // Splitting at the first fElement+ keeps only the wall records: the house's eight less the
        // deleted one, none with zero size.
        Assert.Equal(7, blocks.Split("fB+").Length - 1); // the deleted wall is not sent
        Assert.DoesNotContain("S+0,0,0;", blocks);
        Assert.Equal(5, data.Split("fElement+").Length - 1);
        // Unlike the wall, the deleted plate's record is still sent, with its size zeroed, in the
        // piece after the twelfth fPl+; the piece before it isn't zeroed.
        Assert.Contains("S+0,0,0;", data.Split("fPl+")[12]);
        Assert.DoesNotContain("S+0,0,0;", data.Split("fPl+")[11]);
    }

    [Fact]
    public void TheGeneralViewAndAFloorSwitchChangeWhatIsSeeThrough()
    {
        using var app = Work();
        Assert.Equal(1f, Alpha(One(app, "Block4")));
        // With Этаж 1 current, the floor's walls are opaque and the foundation is drawn at 0.15.
        Assert.Equal(0.15f, Alpha(One(app, "Block0")));
        Assert.Equal(-0.59f, App.Vec(One(app, "Fon"), 2)[1]);
        app.Click("Фундамент");
        Assert.Equal(0.15f, Alpha(One(app, "Block4")));
        Assert.Equal(1f, Alpha(One(app, "Block0")));
        Assert.Equal(-2.1f, App.Vec(One(app, "Fon"), 2)[1]); // the ground follows the floor
        app.Click("Этаж 1").Click("Общий вид");
        Assert.Equal(1f, Alpha(One(app, "Block0")));
        Assert.Equal(1f, Alpha(One(app, "Block4")));
    }

    [Fact]
    public void OrbitZoomAndPanMoveTheCamera()
    {
        using var app = Work();
        float[] start = App.Vec(One(app, "Main Camera"), 2);
        app.Do("mouse 1200 400\ndown 1\nframes 30\nup 1\nframes 2");
        float[] orbit = App.Vec(One(app, "Main Camera"), 2);
        Assert.NotEqual(start[0], orbit[0]);
        // Distance from the point 3,3,5, which the orbit must keep at 13.
        float r(float[] p) => MathF.Sqrt((p[0] - 3) * (p[0] - 3) + (p[1] - 3) * (p[1] - 3) + (p[2] - 5) * (p[2] - 5));
        Assert.Equal(13f, r(orbit), 2);
        app.Do("scroll 0.5\nframes 2");
        // Scrolling 0.5 brings the camera to 8 from that point.
        Assert.Equal(8f, r(App.Vec(One(app, "Main Camera"), 2)), 2);
        float[] before = App.Vec(One(app, "Main Camera"), 2);
        // Dragging with button 2 from x 3 to x 5 on the ground must move the camera more than 0.5
        // toward smaller x.
        app.Do("point 3 -0.59 5\nframes 1\ndown 2\nframes 1\npoint 5 -0.59 5\nframes 4\nup 2\nframes 2");
        float[] pan = App.Vec(One(app, "Main Camera"), 2);
        Assert.True(pan[0] < before[0] - 0.5f, string.Join(" ", pan));
    }

    [Fact]
    public void TheFoundationIsGeneratedFromTheWalls()
    {
        using var app = Work("Фундамент по стенам");
        app.Do("frames 30");
        // The foundation's blocks are told apart by layer 10.
        string[] found = app.World().Where(l => l.StartsWith("Block") && l.Split('\t')[1] == "10").ToArray();
        Assert.Equal(4, found.Length);
        Assert.All(found, f => Assert.Equal(0.375f, App.Vec(f, 3)[2]));
        Assert.Contains(found, f => App.Vec(f, 2)[0] == 6f && App.Vec(f, 3)[0] == 10f);
    }

    [Fact]
    public void TheFoundationsVolumeIsThatOfTheBlocksThatStand()
    {
        using var app = Work("Фундамент по стенам");
        app.Do("frames 30").Click("Фундамент по стенам").Do("frames 30");
        float v = app.World().Where(l => l.StartsWith("Block") && l.Split('\t')[1] == "10")
            .Sum(l => App.Vec(l, 3).Aggregate((a, b) => a * b));
        Assert.Equal(v, Panel(app, "Фундамент", "", "Объем фундамента "), 2);
    }

    [Fact]
    public void APipeIsDrawnAndDeleted()
    {
        using var app = Work("Коммуникации", "2D");
        Drag(app, "-4 -0.59 2", "-4 -0.59 7"); // more than 3 m from the walls, so not snapped
        string pipe = One(app, "Communication8");
        Assert.Equal(new[] { -4f, 1.35f, 4.5f }, App.Vec(pipe, 2));
        Assert.Equal(2.5f, App.Vec(pipe, 3)[1]);
        app.Click("Удалить").Do("point -4 1.35 6.5\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Empty(app.Objects("Communication"));
    }

    /// <summary>
    /// The number after Количество: below Материал: in the Крыша section.
    /// </summary>
    static float RoofArea(App app) => Panel(app, "Крыша", "Материал: ", "Количество: ");

    static float Triangle(float[] a, float[] b, float[] c)
    {
        float[] u = { b[0] - a[0], b[1] - a[1], b[2] - a[2] }, v = { c[0] - a[0], c[1] - a[1], c[2] - a[2] };
        // The cross product of the two edge vectors; half its length is the area. For (0,0,0),
        // (2,0,0) and (0,0,3): u = (2,0,0), v = (0,0,3), cross = (0,-6,0), area 3.
        float x = u[1] * v[2] - u[2] * v[1], y = u[2] * v[0] - u[0] * v[2], z = u[0] * v[1] - u[1] * v[0];
        return MathF.Sqrt(x * x + y * y + z * z) / 2;
    }

    // The area of the hipped roof's triangles where its points stand, each slope split from its eave's far end to the
    // ridge point of its start, as the roof splits them; the front eave runs through the point given.
    static float RoofTriangles(string[] world, string front = null)
    {
        float[] P(string name) => App.Vec(world.Single(l => l.StartsWith(name + "\t")), 2);
        float[] e0 = P("aKraj0"), e1 = P("aKraj1"), e2 = P("aKraj2"), e3 = P("aKraj3"), k0 = P("aKonek0"), k1 = P("aKonek1");
        float frontSlope = front == null ? Triangle(e0, k0, e1) : Triangle(e0, k0, P(front)) + Triangle(P(front), k0, e1);
        return frontSlope + Triangle(e1, k0, e2) + Triangle(e2, k0, k1) + Triangle(e2, k1, e3) + Triangle(e0, k0, e3) + Triangle(e3, k0, k1);
    }

    [Fact]
    public void ARidgePointDraggedUpChangesTheRoofArea()
    {
        using var app = Work("Крыша", "Править");
        // Drags the ridge point up from a height of 5.7 to 8.
        Drag(app, "3 5.7 1.208", "3 8 1.208");
        Assert.Equal(8f, App.Vec(One(app, "aKonek0"), 2)[1]);
        Assert.Equal(RoofTriangles(app.World()), RoofArea(app), 0.1f); // about 145.88
        Assert.Equal(8f, App.Vec(One(app, "aKonek0"), 2)[1]); // the click on Расчет leaves the point
    }

    [Fact]
    public void EdgePointsAreAddedOnTheRoofFloor()
    {
        using var app = Work("Крыша", "Край");
        // Both clicks are at the roof floor's height of 2.7, and each adds one edge point where it
        // lands.
        app.Do("point 3 2.7 -2\nframes 2\ndown 0\nframes 1\nup 0\nframes 3");
        app.Do("point 8 2.7 4\nframes 2\ndown 0\nframes 1\nup 0\nframes 3");
        Assert.Equal(new[] { 3f, 2.7f, -2f }, App.Vec(One(app, "aKraj1p4"), 2), new Near());
        Assert.Equal(new[] { 8f, 2.7f, 4f }, App.Vec(One(app, "aKraj1p5"), 2), new Near());
    }

    [Fact]
    public void AfterAnEdgePointTheRoofAreaIsThatOfItsTriangles()
    {
        using var app = Work("Крыша", "Край");
        // nearer the ground's origin than the ridge: the ridge points counted are only those that stand
        app.Do("point 1 2.7 -2\nframes 2\ndown 0\nframes 1\nup 0\nframes 3");
        // With aKraj1p4 added, the front slope is split at that point into two triangles.
        Assert.Equal(RoofTriangles(app.World(), "aKraj1p4"), RoofArea(app), 0.1f);
    }
}
