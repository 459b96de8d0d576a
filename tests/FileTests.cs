/*
 * Saves the house to files in a temporary folder and opens them again through the program's own
 * dialogs, typing full paths into its fields. Scenes are compared as sorted position and scale
 * text, so the order in which objects are numbered does not matter. The tests check the lines
 * written, that opening a file restores a scene changed after saving, that a missing file empties
 * the house, and that cancelling writes nothing.
 */
namespace CalcHome.Tests;

public class FileTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it after, so each test gets its own
    /// folder, deleted with everything in it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("calchome-files").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    static App Work()
    {
        App app = App.House();
        app.Click("Редактировать");
        return app;
    }

    /// <summary>
    /// Layer 11 walls reduced to position and scale and sorted, so two scenes compare equal
    /// whatever numbers the program gives their objects.
    /// </summary>
    static string[] Walls(App app) => app.Objects("Block").Where(l => l.Split('\t')[1] == "11").Select(l => l.Split('\t')[2] + "\t" + l.Split('\t')[3]).Order().ToArray();
    static string[] Elements(App app) => Parts(app, "DoorWin");
    static string[] RoofPoints(App app) => app.Objects("aKonek").Concat(app.Objects("aKraj")).Select(l => l.Split('\t')[2]).Order().ToArray();
    static string[] Parts(App app, string prefix) => app.Objects(prefix).Select(l => l.Split('\t')[2] + "\t" + l.Split('\t')[3]).Order().ToArray();

    /// <summary>
    /// Wait reads a screen so the save has run before the file is read; the first test types
    /// "house" and reads house.che, the second types "house.che" and opens that same name.
    /// </summary>
    void Save(App app, string name) =>
        app.Click("Сохранить").Type("Сохранить", Path.Combine(folder, name)).ClickLast("Save").Wait();

    [Fact]
    public void AHouseSavedUnderTheNameTypedGivesAFileWithItsParts()
    {
        using var app = Work();
        Save(app, "house");
        string[] lines = File.ReadAllLines(Path.Combine(folder, "house.che"));
        Assert.Equal(8, lines.Count(l => l.StartsWith("fB ")));
        Assert.Equal(4, lines.Count(l => l == "fB 1"));
        Assert.Contains("P 2.8125;1.35;0", lines);
        Assert.Equal(5, lines.Count(l => l == "tp 100"));
        Assert.Equal(1, lines.Count(l => l == "tp 200"));
        Assert.Equal(12, lines.Count(l => l.StartsWith("fPl +")));
        Assert.Equal("RoofM+0", lines[^1]);
    }

    [Fact]
    public void AFileOpenedAfterTheHouseChangedBringsItsWallsWindowsDoorsPlatesAndRoofBack()
    {
        using var app = Work();
        app.Click("Крыша").Click("Править");
        WorkTests.Drag(app, "3 5.7 1.208", "3 8 1.208"); // the ridge point saved where it was dragged
        string[] walls = Walls(app), elements = Elements(app), plates = Parts(app, "Plate"), roof = RoofPoints(app);
        Save(app, "house.che");
        WorkTests.Drag(app, "3 8 1.2", "3 7 1.2");
        // Deleting a wall and adding a window and a plate at scene points makes the walls, plates
        // and roof all differ from the saved ones before opening.
        app.Click("Этаж 1").Click("Удалить").Do("point 6.19 1 8\nframes 2\ndown 0\nup 0\nframes 3");
        app.Click("Окно").Do("point 3 1.62 -0.24\nframes 2\ndown 0\nup 0\nframes 3");
        app.Click("Плита").Do("point 5.5 2.81 5\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Equal(3, Walls(app).Length);
        Assert.NotEqual(plates, Parts(app, "Plate"));
        Assert.NotEqual(roof, RoofPoints(app));
        app.Click("Открыть").Type("Открыть проект", Path.Combine(folder, "house.che")).ClickLast("Открыть").Do("frames 120");
        Assert.Equal(walls, Walls(app));
        Assert.Equal(elements, Elements(app));
        Assert.Equal(plates, Parts(app, "Plate"));
        Assert.Equal(roof, RoofPoints(app));
        // The four layer 10 blocks were not captured before saving, yet four are expected after
        // opening.
        Assert.Equal(4, app.Objects("Block").Count(l => l.Split('\t')[1] == "10"));
    }

    [Fact]
    public void AFileThatIsNotThereLeavesAnEmptyHouse()
    {
        using var app = Work();
        app.Click("Открыть").Type("Открыть проект", Path.Combine(folder, "none.che")).ClickLast("Открыть").Do("frames 120");
        Assert.Empty(app.Objects("Block"));
        Assert.Empty(app.Objects("DoorWin"));
        Assert.Contains(app.Screen(), l => l.EndsWith("\tДобавить"));
    }

    [Fact]
    public void CancelWritesNothing()
    {
        using var app = Work();
        app.Click("Сохранить").Type("Сохранить", Path.Combine(folder, "x")).Click("Отмена").Wait();
        Assert.Empty(Directory.GetFiles(folder));
        Assert.DoesNotContain(app.Screen(), l => l.EndsWith("\tОтмена"));
    }
}
