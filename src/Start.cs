/*
 * Builds each scene in code. Main registers a builder for each of the names begin, wwww and anim
 * with Player, then runs one of them. Each builder creates the objects and components its scripts
 * use and fills their fields by hand. Blank textures, empty GUIStyles and new Materials take the
 * place of assets. The helpers Cube and Prefab make primitives, which carry the box colliders that
 * Physics raycasts test.
 */
using System;
using UnityEngine;

//==============================================================
// Класс Start - запуск: сцены, собранные в коде, как их загрузил бы Unity.
// Аргумент - первая сцена ("begin"), команды - со стандартного ввода.
//==============================================================
public static class Start
{
    static Texture2D Blank(string name) => new Texture2D(4, 4) { name = name };

    /// <summary>
    /// Also used for flat planes: a y scale of 0.001 gives a thin box that rays still hit, while a
    /// scale of 0 would give none, because BoxCollider.Hit rejects a box with a zero half size.
    /// </summary>
    static GameObject Cube(string name, int layer, Vector3 position, Vector3 scale)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = name;
        go.layer = layer;
        go.transform.position = position;
        go.transform.localScale = scale;
        return go;
    }

    /// <summary>
    /// The script is added before the object goes to Player.Prefab, and the caller keeps whatever
    /// Player.Prefab returns.
    /// </summary>
    static GameObject Prefab(string name, Type script, PrimitiveType type = PrimitiveType.Cube)
    {
        GameObject go = GameObject.CreatePrimitive(type);
        go.name = name;
        go.AddComponent(script);
        return Player.Prefab(go);
    }

    static void Begin()
    {
        // The begin scene needs only a camera and the Begin script with its texture.
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("Begin").AddComponent<Begin>().tex = Blank("begin");
    }

    static void Wwww()
    {
        Camera camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        camera.gameObject.AddComponent<Camera1>();
        // A 40 by 40 plane on layer 0 at the origin, carrying the Grid script.
        GameObject grid = Cube("Grid", 0, Vector3.zero, new Vector3(40, 0.001f, 40));
        grid.AddComponent<Grid>();
        // The Block and Communication prefabs share this one TextMesh.
        TextMesh text = new GameObject("Text", typeof(TextMesh)).GetComponent<TextMesh>();

        // global:: selects the Main class. Inside Start, an unqualified Main in an expression such
        // as Main.layerPointer would find the Start.Main method first.
        global::Main main = new GameObject("Main").AddComponent<global::Main>();
        main.BlockWall = Prefab("Block", typeof(Block));
        main.BlockWall.GetComponent<Block>().textMesh = text;
        // Window and Door are separate prefab objects that carry the same DoorsWindows script.
        main.BlockWindow = Prefab("Window", typeof(DoorsWindows));
        main.BlockDoor = Prefab("Door", typeof(DoorsWindows));
        main.BlockPlate = Prefab("Plate", typeof(Plate));
        // A cylinder's collider is 1 by 2 by 1, as CreatePrimitive sets it.
        main.BlockCommunication = Prefab("Communication", typeof(Communication), PrimitiveType.Cylinder);
        main.BlockCommunication.GetComponent<Communication>().textMesh = text;
        main.grid = grid;

        // All the menu, data and network scripts sit on one object, ServerData among them, so any
        // of them can reach another through GetComponent.
        GameObject menu = new GameObject("Menu", typeof(Menu), typeof(MenuCalc), typeof(Calculate), typeof(Price), typeof(SaveLoad),
            typeof(SaveLoadLocal), typeof(ServerData), typeof(ReadSiteName), typeof(FileBrowserCalchome), typeof(Admin), typeof(Help), typeof(Reklama));
        // GUIStyle carries no settings here, so these fields only need to be non-null.
        menu.GetComponent<Menu>().gsMaster = new GUIStyle();
        menu.GetComponent<Menu>().texLogo = Blank("logo");
        menu.GetComponent<MenuCalc>().gsCalc = new GUIStyle();
        menu.GetComponent<MenuCalc>().gsMaster = new GUIStyle();
        menu.GetComponent<Admin>().gsMaster = new GUIStyle();
        menu.GetComponent<Admin>().texLeftMenu = Blank("leftMenu");
        Help help = menu.GetComponent<Help>();
        help.gsHelp = new GUIStyle();
        help.gsNoBg = new GUIStyle();
        help.texHelper = Blank("helper");
        Reklama reklama = menu.GetComponent<Reklama>();
        reklama.gsNone = new GUIStyle();
        reklama.texBannerAutomate = Blank("bannerAutomate");
        reklama.texBannerShkaf = Blank("bannerShkaf");
        reklama.texBannerRobot = Blank("bannerRobot");
        reklama.texBannerTelefon = Blank("bannerTelefon");

        GameObject pointer = new GameObject("Pointer", typeof(MeshFilter), typeof(MeshRenderer));
        // The pointer has a mesh but no collider, so raycasts never hit it.
        pointer.layer = global::Main.layerPointer;
        pointer.AddComponent<Pointer>().gsCalc = new GUIStyle();
        new GameObject("Marker", typeof(Marker));
        // Fon lies 0.59 below the other planes, spans 200 by 200 and sits on its own layer, so a
        // ray masked to layerFon hits only Fon.
        Cube("Fon", global::Main.layerFon, new Vector3(0, -0.59f, 0), new Vector3(200, 0.001f, 200)).AddComponent<Fon>();
        Cube("PlateFon", 0, Vector3.zero, new Vector3(40, 0.001f, 40)).AddComponent<PlateFon>();
        Cube("Roof", global::Main.layerRoofFon, Vector3.zero, new Vector3(40, 0.001f, 40)).AddComponent<Roof>().matRoof = new Material();
    }

    static void Anim()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AnimCamera));
        GameObject block = Prefab("ShBlock", typeof(AnimBlock));
        // Scaling the block to 0.4 by 0.2 by 0.2 scales its box collider to the same size.
        block.transform.localScale = new Vector3(0.4f, 0.2f, 0.2f);
        new GameObject("AnimCreate").AddComponent<AnimCreate>().gShBlock = block;
        MeshTutor tutor = Cube("MeshTutor", 0, new Vector3(3, -0.05f, 4), new Vector3(40, 0.1f, 40)).AddComponent<MeshTutor>();
        tutor.matWall = new Material();
        // The road prefab has a mesh but no collider.
        tutor.prefabRoad = Player.Prefab(new GameObject("Road", typeof(MeshFilter), typeof(MeshRenderer)));
        Cube("Mipmap", 0, new Vector3(-3, 1, -3), new Vector3(1, 1, 1)).AddComponent<Mipmap>();
        exLoadTexture ex = Cube("exLoadTexture", 0, new Vector3(-3, 1, 0), new Vector3(1, 1, 1)).AddComponent<exLoadTexture>();
        // Every slot of SampleTexture is filled; its length comes from exLoadTexture itself.
        for (int i = 0; i < ex.SampleTexture.Length; i++) ex.SampleTexture[i] = Blank("sample" + i);
        new GameObject("ReadFromWWW", typeof(ReadFromWWW));
    }

    static void Main(string[] args)
    {
        // This must run before anything touches ServerData, whose static sSite reads
        // Service/Site.txt relative to the current directory.
        Environment.CurrentDirectory = AppContext.BaseDirectory; // Service/Price.csv рядом с программой
        Player.Scene("begin", Begin);
        Player.Scene("wwww", Wwww);
        Player.Scene("anim", Anim);
        // Only args[0] is used; any further arguments are ignored.
        Player.Run(args.Length > 0 ? args[0] : "begin", Console.In);
    }
}
