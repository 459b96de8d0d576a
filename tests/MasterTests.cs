/*
 * Builds the default house in its own program process, changes it through the settings panel and
 * checks the scene and the cost panel. Scene checks count world objects by prefix, layer and size.
 * Cost checks open one section, read a label's number with App.Shown and compare it with a value
 * recomputed here from the walls' sizes and the rows of src/Service/Price.csv, so each test pins
 * both the program's arithmetic and the price-list columns it reads.
 */
using System.Globalization;

namespace CalcHome.Tests;

public class MasterTests
{
    /// <summary>
    /// Matches the layer column exactly; here layer 10 holds four foundation blocks, 11 the first
    /// floor's walls, and 12 has blocks only once a second floor is added.
    /// </summary>
    static string[] Layer(App app, string prefix, int layer) => app.Objects(prefix).Where(l => l.Split('\t')[1] == layer.ToString()).ToArray();
    /// <summary>
    /// Windows and doors are told apart only by the first scale component, 1.1 against 0.9,
    /// compared exactly, so an element of any other width is in neither list.
    /// </summary>
    static string[] Windows(App app) => app.Objects("DoorWin").Where(l => App.Vec(l, 3)[0] == 1.1f).ToArray();
    static string[] Doors(App app) => app.Objects("DoorWin").Where(l => App.Vec(l, 3)[0] == 0.9f).ToArray();

    [Fact]
    public void TheDefaultHouseHasItsFoundationWallsWindowsDoorPlatesAndRoof()
    {
        using var app = App.House();
        Assert.Equal(4, Layer(app, "Block", 10).Length);
        string[] walls = Layer(app, "Block", 11);
        Assert.Equal(4, walls.Length);
        Assert.Equal(new[] { 6f, 6f, 10f, 10f }, walls.Select(w => App.Vec(w, 3)[0]).Order());
        Assert.Equal(5, Windows(app).Length);
        Assert.Single(Doors(app));
        Assert.Equal(12, app.Objects("Plate").Length);
        Assert.Equal(2, app.Objects("aKonek").Length);
        Assert.Equal(4, app.Objects("aKraj").Length);
    }

    [Fact]
    public void ALongerHouseRebuildsItsWallsAndRoof()
    {
        using var app = App.House();
        // Reads the line drawn right after the "Длина дома, м" label, which holds the field's
        // text, so the test sees what was typed.
        string Typed() { string[] s = app.Screen(); return s[Array.FindIndex(s, l => l.EndsWith("\tДлина дома, м")) + 1].Split('\t')[2]; }
        app.Type("Длина дома", "").Do("frames 3"); // typed key by key: the field keeps what is typed
        Assert.Equal("", Typed());
        Assert.Equal(new[] { 6f, 6f, 10f, 10f }, Layer(app, "Block", 11).Select(w => App.Vec(w, 3)[0]).Order());
        app.Type("Длина дома", "12.").Do("frames 3");
        Assert.Equal("12.", Typed());
        app.Type("Длина дома", "12").Do("frames 30");
        string[] walls = Layer(app, "Block", 11);
        Assert.Equal(new[] { 6f, 6f, 12f, 12f }, walls.Select(w => App.Vec(w, 3)[0]).Order());
        Assert.Contains(walls, w => App.Vec(w, 2)[2] == 12f);
        Assert.Contains(app.Objects("Plate"), p => App.Vec(p, 3)[0] == 12f);
        // The roof edge points span the length plus 0.375 plus 1: with length 12 the largest and
        // smallest z differ by 13.375, checked to two decimals.
        Assert.Equal(12 + 0.375f + 1, app.Objects("aKraj").Select(k => App.Vec(k, 2)[2]).Max() - app.Objects("aKraj").Select(k => App.Vec(k, 2)[2]).Min(), 2);
    }

    [Fact]
    public void ASecondFloorComesAndGoes()
    {
        using var app = App.House();
        // The second button after the "Этажей" label adds a floor and the first, at 312, removes
        // it; a second floor doubles windows and doors and takes the plates from 12 to 18.
        app.ClickAfter("Этажей", "Button", 1).Do("frames 200");
        Assert.Equal(4, Layer(app, "Block", 12).Length);
        Assert.Equal(10, Windows(app).Length);
        Assert.Equal(2, Doors(app).Length);
        Assert.Equal(18, app.Objects("Plate").Length);
        app.ClickAfter("Этажей", "Button", 0).Do("frames 30");
        Assert.Empty(Layer(app, "Block", 12));
        Assert.Equal(5, Windows(app).Length);
        Assert.Single(Doors(app));
        Assert.Equal(12, app.Objects("Plate").Length);
    }

    [Fact]
    public void MoreWindowsOnAWallAreSpacedAlongIt()
    {
        using var app = App.House();
        app.Type("Окна, стена 1", "3").Do("frames 60");
        string[] front = Windows(app).Where(w => App.Vec(w, 2)[2] == 0f).ToArray();
        Assert.Equal(3, front.Length);
        float[] x = front.Select(w => App.Vec(w, 2)[0]).Order().ToArray();
        // The three front windows must lie inside the 6 m wall with each gap wider than a window's
        // 1.1 width.
        Assert.True(x[0] > 0 && x[2] < 6 && x[1] - x[0] > 1.1f && x[2] - x[1] > 1.1f, string.Join(" ", x));
        Assert.Equal(7, Windows(app).Length);
    }

    /// <summary>
    /// Takes the semicolon-separated rows whose first field is the key; Material rebuilds a
    /// material button's text from columns 1 and 3, and MaterialPrice parses column 3.
    /// </summary>
    static string[][] PriceLines(string key) =>
        File.ReadLines(Path.Combine(App.Root, "src", "Service", "Price.csv")).Where(l => l.StartsWith(key + ";")).Select(l => l.Split(';')).ToArray();
    static string[] Prices(string key) => PriceLines(key)[0];
    static string Material(string[] prices) => prices[1] + " " + prices[3] + "руб";
    static float MaterialPrice(string[] prices) => float.Parse(prices[3], CultureInfo.InvariantCulture);
    // the sizes of the first floor's walls
    static float[][] Walls(App app) => Layer(app, "Block", 11).Select(w => App.Vec(w, 3)).ToArray();

    [Fact]
    public void TheCostOfTheFoundationAndTheTotalsComeFromThePriceList()
    {
        using var app = App.House();
        app.Click("Фундамент");
        app.ClickAfter("Бетон М100", "Toggle").Do("frames 2"); // М150
        app.Click("Расчет").Do("frames 2");
        app.ClickLast("Фундамент");
        string[] ready = app.Screen();
        Assert.DoesNotContain(ready, l => l.Contains("ВНИМАНИЕ"));
        // Recomputed for the 6 by 10 house: 2 × (6 + 10) × 2.1 × 0.4 = 26.88, compared to three
        // decimals.
        float v = 2 * (6 + 10) * 2.1f * 0.4f;
        Assert.Equal(v, App.Shown(ready, "Объем фундамента "), 3);
        float m150 = float.Parse(Prices("Beton150")[3], CultureInfo.InvariantCulture);
        float work = float.Parse(Prices("Beton150")[7], CultureInfo.InvariantCulture);
        Assert.Contains(ready, l => l.EndsWith("Бетон: Бетон М150"));
        // The label embeds the unit price, so the prefix matches only if the program used column 3
        // of the Beton150 row; work uses column 7.
        Assert.Equal(v * m150, App.Shown(ready, "Материал 1м3: " + m150 + " Стоимость:"), 0);
        Assert.Equal(v * work, App.Shown(ready, "Работа 1м3: " + work + " Стоимость:"), 0);
        float materialReady = App.Shown(ready, "Общая стоимость материалов: ");

        app.Click("Замес").Click("Расчет").Do("frames 2");
        string[] mixed = app.Screen();
        string[] c500 = Prices("BetonС500"); // the second grade stays chosen
        float f(int i) => float.Parse(c500[i], CultureInfo.InvariantCulture);
        // Mixing prices sand from columns 9 and 16, gravel from 8 and 15, and cement from 10 and
        // 19 with v divided by 0.0385: for v 26.88 that is about 698 × column 10 / 1000.
        float sand = v * f(9) / 1000 * f(16), gravel = v * f(8) / 1000 * f(15), cement = v / 0.0385f * f(10) / 1000 * f(19);
        Assert.Equal(sand, App.Shown(mixed, "Песок: " + f(16) + "руб/м3 Стоимость:"), 0);
        Assert.Equal(gravel, App.Shown(mixed, "Щебень: " + f(15) + "руб/м3 Стоимость:"), 0);
        Assert.Equal(cement, App.Shown(mixed, "Цемент: " + f(19) + "руб/меш Стоимость:"), 0);
        Assert.Equal(v * f(7), App.Shown(mixed, "Работа: " + f(7) + "руб/м3 Стоимость:"), 0);
        // the material total holds the foundation's materials, not its pouring
        Assert.Equal(materialReady - v * m150 + sand + gravel + cement, App.Shown(mixed, "Общая стоимость материалов: "), 0);

        app.Click("Закрыть");
        Assert.DoesNotContain(app.Screen(), l => l.Contains("Общая стоимость"));
    }

    // Этаж1 for Брус: count, material, volume, work; the count is the walls' area over a beam's side, 6 by 0.2 м, as Calculate counts
    static float[] Brus(App app)
    {
        float[][] walls = Walls(app);
        string[] s = app.CostSection("Этаж1");
        float c = App.Shown(s, "количество: ");
        // The material cost label carries the count itself, so the count is read first and then
        // used to find the cost.
        float[] shown = { c, App.Shown(s, "количество: " + c + " Стоимость материала: "), App.Shown(s, "объем стен: "), App.Shown(s, "Монтаж стен: ") };
        // A beam's side is 6 × 0.2 = 1.2 m²: walls of 96 m² give 80 beams, and 97 m² rounds 80.8
        // up to 81.
        float n = MathF.Round(walls.Sum(w => w[0] * w[1]) / (6 * 0.2f));
        // Work is the beams' volume, n × 6 × 0.2 × 0.2, at the brickwork price; all four values
        // are compared within a hundredth.
        Assert.Equal(new[] { n, n * MaterialPrice(Prices("wallBrus")), walls.Sum(w => w[0] * w[1] * w[2]), n * 6 * 0.2f * 0.2f * MaterialPrice(Prices("brickwork")) }, shown, new Near());
        return shown;
    }

    [Fact]
    public void BrusWallsAreCostedByTheirAreaAndADeletedWallLeavesTheCount()
    {
        using var app = App.House();
        app.Click("Брус 150х150 9000руб").Click("Редактировать");
        Assert.Equal(4, Layer(app, "Block", 11).Length);
        Brus(app);
        // Deletes the wall under that scene point, so the count falls to what three walls need.
        app.Click("Удалить").Do("point 6.19 1 8\nframes 2\ndown 0\nup 0\nframes 3");
        Assert.Equal(3, Layer(app, "Block", 11).Length);
        float[] deleted = Brus(app);
        string folder = Directory.CreateTempSubdirectory("calchome-brus").FullName, file = Path.Combine(folder, "house.che");
        app.Click("Сохранить").Type("Сохранить", file).ClickLast("Save").Wait();
        app.Click("Открыть").Type("Открыть проект", file).ClickLast("Открыть").Do("frames 120");
        // After saving and reopening, the same four numbers come back for the three remaining Brus
        // walls.
        Assert.Equal(deleted, Brus(app));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void KarkasAndInnerAndOuterBrickWallsAreChosenAndCosted()
    {
        using var app = App.House();
        string[] brick = app.CostSection("Этаж1");
        app.Click(Material(Prices("wallMaterialKarkas")));
        float[][] walls = Walls(app);
        float area = walls.Sum(w => w[0] * w[1]), volume = walls.Sum(w => w[0] * w[1] * w[2]);
        float plank = area / 0.7f * 0.1f * 0.05f; // a 100×50 board every 0.7 m at 3200руб (Price.doska100x50), as Calculate counts
        string[] karkas = app.CostSection("Этаж1");
        Assert.Contains(karkas, l => l.EndsWith("\tКаркасный этаж"));
        // In order: boards, their cost, the sheathing quantity (the first count after "Обшивка"),
        // which equals the area, the fill as the volume less the boards, and the wall volume.
        Assert.Equal(new[] { plank, plank * 3200, area, volume - plank, volume }, new[] { App.Shown(karkas, "Количество доски: "),
            App.Shown(karkas, "Стоимость доски: "), App.Shown(karkas, "Количество доски: ", "Обшивка"), App.Shown(karkas, "Количество: "), App.Shown(karkas, "объем стен: ") }, new Near());
        Assert.DoesNotContain(karkas, l => l.Contains("Кирпич: "));

        string[][] bricks = PriceLines("wallMaterialBrick");
        app.Click(Material(bricks[0]));
        string[] again = app.CostSection("Этаж1");
        Assert.Contains(again, l => l.EndsWith("\tКирпич: " + bricks[0][3] + " руб"));
        Assert.Equal(App.Shown(brick, "количество: "), App.Shown(again, "количество: "));
        Assert.DoesNotContain(again, l => l.Contains("Каркасный этаж"));

        // the inner layer 1к of the first brick, the outer 0,5к of the second; then the outer of the third, then 1,5к thick;
        // a layer's volume is the walls' area times its width in metres (Main.wallBrickWidth: 0,5к 0.125, 1к 0.25, 1,5к 0.375)
        app.Click("Внутренние и внешние стены");
        string[] layers = app.CostSection("Этаж1");
        app.ClickLast(Material(bricks[2]));
        string[] silicate = app.CostSection("Этаж1");
        app.ClickLast("1,5к");
        string[] thick = app.CostSection("Этаж1");
        float inner = App.Shown(layers, "количество: ", "Внутренние стены:"), outer = App.Shown(layers, "количество: ", "Внешние стены:");
        float outerThick = App.Shown(thick, "количество: ", "Внешние стены:");
        // A 1к layer takes about twice the bricks of a 0,5к layer, and 1,5к about three times; the
        // range allows a difference of up to the number of walls.
        Assert.InRange(inner - 2 * outer, -walls.Length, walls.Length);
        Assert.InRange(outerThick - 3 * outer, -walls.Length, walls.Length);
        // Each tuple gives a screen, its section heading, the expected count, the layer's width in
        // metres and the price row of the brick that layer should show.
        foreach (var (s, name, count, width, b) in new[] { (layers, "Внутренние стены:", inner, 0.25f, bricks[0]), (layers, "Внешние стены:", outer, 0.125f, bricks[1]),
            (silicate, "Внешние стены:", outer, 0.125f, bricks[2]), (thick, "Внутренние стены:", inner, 0.25f, bricks[0]), (thick, "Внешние стены:", outerThick, 0.375f, bricks[2]) })
        {
            Assert.Equal("Материал: " + Material(b), s[Array.FindIndex(s, l => l.EndsWith("\t" + name)) + 1].Split('\t')[2]);
            Assert.Equal(count * MaterialPrice(b), App.Shown(s, "количество: " + count + " Стоимость материала: ", name));
            Assert.Equal(area * width, App.Shown(s, "объем стен: ", name), new Near());
        }
    }

    [Fact]
    public void TheProfiFoundationCostsItsPillarsAndTheWaterproofingChosen()
    {
        using var app = App.House();
        app.Click("Профи").Click("Фундамент").Click("Ростверк").Type("Высота, м", "1.5").Click("Замес").Click("Замес на цементе М400");
        app.Click("Гидроизоляция").Click("Оклеечная").Do("frames 30");
        string[] s = app.CostSection("Фундамент");
        // The Диаметр line's text after its colon, with м and * removed, parses to two numbers:
        // the first is used as the pillar's diameter and the second as a length from which the
        // typed height of 1.5 is subtracted.
        float[] pillar = App.Numbers(s.Select(l => l.Split('\t')[2]).Single(t => t.StartsWith("Диаметр")).Split(':')[1].Replace("м", "").Replace("*", ""));
        // Pillar concrete is count × π × (d/2)² × (length − 1.5); 10 pillars with d 0.3 and length
        // 2.5 give 10 × π × 0.0225 × 1 ≈ 0.71 m³.
        float pillars = App.Shown(s, "Столбы: Количество- ") * MathF.PI * pillar[0] / 2 * pillar[0] / 2 * (pillar[1] - 1.5f);
        string[] c400 = Prices("BetonС400");
        float v = App.Shown(s, "Объем фундамента "), sandPrice = float.Parse(c400[16], CultureInfo.InvariantCulture);
        // Sand is costed on the foundation and the pillars together, from columns 9 and 16 of the
        // BetonС400 row.
        Assert.Equal((v + pillars) * float.Parse(c400[9], CultureInfo.InvariantCulture) / 1000 * sandPrice, App.Shown(s, "Песок: " + sandPrice + "руб/м3 Стоимость:"), 0);
        float waterproofing = App.Shown(s, "Гидроизоляция оклеечная: ");
        Assert.Equal(App.Shown(s, "Площадь: ") * 1999, waterproofing, 0); // Price.gidroizolyatsiyaOkleechnaya
        Assert.Equal(App.Shown(s, "Итого материалы: ") + App.Shown(s, "Работы по фундаменту: ") + App.Shown(s, "Стоимость копки котлована: ") + waterproofing,
            App.Shown(s, "Фундамент работа + материал: "), 0);
    }

    [Fact]
    public void EachFloorIsCostedByItsOwnWallMaterial()
    {
        using var app = App.House();
        app.Click(Material(Prices("wallShlakoblok")));
        Assert.DoesNotContain(app.CostSection("Этаж1"), l => l.Contains("Кирпич: "));
        app.Click(Material(Prices("wallMaterialPenobeton")));
        Assert.All(Layer(app, "Block", 11), w => Assert.EndsWith("\tTextures/" + Prices("wallMaterialPenobeton")[4], w)); // not the gas block's texture
        app.ClickAfter("Этажей", "Button", 1).Do("frames 200");
        // Opens both floor sections in one panel, so each floor's values are read after its own
        // heading.
        app.Click("Расчет").ClickLast("Этаж1").ClickLast("Этаж2");
        string[] s = app.Screen();
        foreach (string floor in new[] { "Этаж1", "Этаж2" })
        {
            float count = App.Shown(s, "количество: ", floor);
            // Each floor's material cost is its wall volume times the penobeton price, so the
            // second floor is costed with the material chosen too.
            Assert.Equal(App.Shown(s, "объем стен: ", floor) * MaterialPrice(Prices("wallMaterialPenobeton")), App.Shown(s, "количество: " + count + " Стоимость материала: ", floor), 0);
        }
    }

    // the total work of the house less the roof's, which follows the walls' thickness
    static float Work(App app)
    {
        string[] s = app.CostSection("Крыша");
        return App.Shown(s, "Общая стоимость работ: ") - App.Shown(s, "Стоимость Работ: ");
    }

    [Fact]
    public void TheWorkOfInnerOuterAndInsulatingLayersIsInTheTotalAndLeavesIt()
    {
        using var app = App.House();
        // The single-layer brick work is taken out of the total below and replaced by the inner,
        // outer and insulation work.
        float brickOnly = Work(app), brickWork = App.Shown(app.CostSection("Этаж1"), "Монтаж стен: ");
        app.Click("Внутренние и внешние стены");
        string[] s = app.CostSection("Этаж1");
        // the insulation: each wall's whole square metres less its windows and doors, laid at a brick's volume (0.25×0.12×0.065) at the brickwork price
        string[] openings = app.Objects("DoorWin");
        // An opening belongs to a wall when its position is within 0.3 of the wall's plane, using
        // z when the wall's y angle is a multiple of 180 and x otherwise; its width times height
        // is subtracted from the wall's.
        float Opened(string w) => App.Vec(w, 3)[0] * App.Vec(w, 3)[1] - openings.Where(o => MathF.Abs(App.Vec(w, 4)[1] % 180 == 0 ? App.Vec(o, 2)[2] - App.Vec(w, 2)[2] : App.Vec(o, 2)[0] - App.Vec(w, 2)[0]) < 0.3f)
            .Sum(o => App.Vec(o, 3)[0] * App.Vec(o, 3)[1]);
        // Each wall's net area is rounded to whole square metres before summing; 0.25 × 0.12 ×
        // 0.065 is 0.00195.
        float insulation = Layer(app, "Block", 11).Sum(w => MathF.Round(Opened(w))) * 0.25f * 0.12f * 0.065f * MaterialPrice(Prices("brickwork"));
        Assert.Equal(brickOnly - brickWork + App.Shown(s, "Монтаж стен: ", "Внутренние стены:") + App.Shown(s, "Монтаж стен: ", "Внешние стены:") + insulation, Work(app), 0);
        app.Click(Material(PriceLines("wallMaterialBrick")[0]));
        Assert.Equal(brickOnly, Work(app), 0);
    }

    [Fact]
    public void HelpPagesGoForwardAndBackAndClose()
    {
        // Built directly rather than with House, so the help is still open.
        using var app = new App("wwww", new Site());
        app.Do("frames 200");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t0/10"));
        app.Click("Далее").Click("Далее");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t2/10"));
        app.Click("Назад");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t1/10"));
        for (int i = 0; i < 5; i++) app.Click("Далее");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t6/10"));
        // Pressing "Редактировать" while the help is open also moves the counter on, from 6/10 to
        // 7/10.
        app.Click("Редактировать");
        Assert.Contains(app.Screen(), l => l.EndsWith("\t7/10"));
        app.Click("Закрыть");
        Assert.DoesNotContain(app.Screen(), l => l.Contains("/10"));
    }
}
