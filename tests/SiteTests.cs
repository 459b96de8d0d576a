/*
 * Runs the wwww scene against a Site and checks what arrives from it and what is written to it:
 * the house built from its settings, the start statistic, and saved projects with the names read
 * back. Each test owns its Site and disposes it with using.
 */
namespace CalcHome.Tests;

public class SiteTests
{
    [Fact]
    public void TheHouseIsBuiltOnceTheSiteSettingsCome()
    {
        using var app = new App("wwww", new Site());
        app.Do("frames 2");
        // After two frames the settings haven't been applied yet, so no Block objects exist; the
        // 400 frames below are enough for the house to appear.
        Assert.Empty(app.Objects("Block"));
        app.Do("frames 400");
        Assert.Equal(8, app.Objects("Block").Length);
        Assert.Equal(4, app.Objects("aKraj").Length);
    }

    [Fact]
    public void SettingsWithoutTheRoofGiveAHouseWithoutARoof()
    {
        using var app = new App("wwww", new Site("fundament\nwall\nwindow\ndoor\nplate\n"));
        app.Do("frames 400");
        Assert.Equal(8, app.Objects("Block").Length);
        Assert.Empty(app.Objects("aKraj"));
        Assert.Empty(app.Objects("aKonek"));
    }

    [Fact]
    public void WithoutASiteThereIsNoHouse()
    {
        // The site is disposed before the app is made, so all 400 frames run against a closed
        // site.
        var closed = new Site();
        closed.Dispose();
        using var app = new App("wwww", closed);
        app.Do("frames 400");
        Assert.Empty(app.Objects("Block"));
        Assert.Contains(app.Screen(), l => l.EndsWith("\tРедактировать"));
        Assert.Contains("ServerData: ", app.Log);
    }

    [Fact]
    public void TheStartStatisticReachesTheSite()
    {
        using var site = new Site();
        // The inner using disposes the app before the file is read, while the site stays open for
        // File_.
        using (var app = new App("wwww", site)) app.Do("frames 30");
        Assert.Equal("nosite;start\n", site.File_("statistic.txt"));
    }

    [Fact]
    public void AProjectSavedToTheSiteIsThereUnderItsFolderAndName()
    {
        using var site = new Site();
        using var app = App.House(site);
        app.Click("Редактировать");
        app.Type("Проект:", "dacha");
        app.Click("Сохранить на сайт").Wait();
        // A project is stored under the projects folder, then the 1234 folder, then the name typed
        // into Проект:.
        string data = site.File_("projects", "1234", "dacha");
        Assert.StartsWith("fB+0;P+2.8", data);
        Assert.Contains(";R+0,90,0;S+10,2.7,0.375;M+0;", data);
        // Splitting on a marker gives one piece more than its count: eight fB+ entries give nine
        // pieces.
        Assert.Equal(8, data.Split("fB+").Length - 1);
        Assert.Equal(6, data.Split("fElement+1;").Length - 1);
        Assert.EndsWith("RoofM+0;", data);
    }

    [Fact]
    public void TwoSavedProjectsComeBackInTheMenusList()
    {
        using var site = new Site();
        using var app = App.House(site);
        app.Click("Редактировать");
        app.Type("Проект:", "first").Click("Сохранить на сайт");
        app.Type("Проект:", "second").Click("Сохранить на сайт");
        app.Click("Мои проекты");
        string[] screen = app.Screen();
        int list = Array.FindIndex(screen, l => l.EndsWith("\tМои проекты"));
        // The saved names are the third tab field of the two lines right under the Мои проекты
        // line, in the order they were saved.
        Assert.Equal(new[] { "first", "second" }, screen.Skip(list + 1).Select(l => l.Split('\t')[2]).Take(2));
    }
}
