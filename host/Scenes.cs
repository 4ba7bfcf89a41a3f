// Each scene's objects, built in code as the scene files would hold them: names, components, public
// fields, and blank placeholder sprites and prefabs named after their field and 1-based index.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Engine.Load calls this after it has killed the previous scene's objects. Scene numbers with
    /// no case, such as 2, get only the camera.
    /// </summary>
    public static void Build(int n)
    {
        // The camera is at (0, 0) with orthographic size 5, so world y from -5 to 5 fills the
        // screen; this is the mapping Press and Move use.
        O("Main Camera", 0, 0, -10).AddComponent<Camera>();
        switch (n)
        {
            case 0:
                // The object's name is what "call Main_Menu ..." and similar commands use; the
                // returned component is the button target and the one Wire fills.
                var menu = Script<Main_Menu>("Main_Menu");
                Sprites("Title Grander Blush LStick Box Glitter Jar Oil Photo");
                Button(Spr("Play"), menu, "Play1");
                Button(Spr("Policy"), menu, "Policy");
                Sounds("Click_Sound");
                Particles("Particle_1 Particle_2 Particle_3");
                var music = O("Bg_Sound");
                music.AddComponent<AudioSource>();
                music.AddComponent<SoundController>();
                // Wire comes last in each case because it looks objects up by name among those
                // already built; a field naming an object built later would get null.
                Wire(menu);
                break;
            case 1:
                Script<Scene1>("Scene1");
                Sounds("Click_Sound");
                break;
            case 3:
                var kitchen = Script<Scene3>("Scene3");
                foreach (var (name, x, y) in new[] { ("Jug", 7f, 2.06f), ("Oil", -7f, 1.48f) })
                {
                    var g = O(name, x, y);
                    g.AddComponent<Drag>();
                    // Jug and Oil use a tk2dSprite named after the object instead of a
                    // SpriteRenderer, plus an animator, so Show reports their sprite, alpha and
                    // clip.
                    g.AddComponent<tk2dSprite>().spriteName = name;
                    g.AddComponent<tk2dSpriteAnimator>();
                }
                Spr("Jug1", -7, 1.78f).AddComponent<Drag>();
                var box = Spr("Cbox", -7, 2.47f);
                box.AddComponent<Drag>();
                // O sets the parent first and then the world position, so each Crow sits at a
                // local offset of zero and moves with Cbox.
                for (int i = 1; i < 5; i++) Spr("Crow" + i, -7, 2.47f, 0, box.transform);
                Sprites("Cap Indi Clr Container");
                // A y scale of 0 makes these start flat.
                foreach (var name in new[] { "Water", "Oil_L", "Powder_Bowl" }) Spr(name).transform.localScale = new Vector3(1, 0, 1);
                Spr("FLayer", alpha: 0);
                O("C_Parent");
                O("Panel").SetActive(false);
                // The blender stands in Bg1, which is hidden until the fire is lit.
                var bg1 = O("Bg1");
                var blender = Spr("Blender", 0, 0, 0, bg1.transform);
                var layer = O("Layer1", 0, 0, 0, blender.transform);
                // Layer1 starts transparent, and it gets a plain Renderer so that Show prints its
                // sorting order.
                layer.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                layer.GetComponent<tk2dSprite>().spriteName = "Layer1";
                layer.AddComponent<tk2dSpriteAnimator>();
                layer.AddComponent<Renderer>();
                O("Parent", 0, 0, 0, blender.transform);
                // Bg1 is hidden only after its children are added. From then on, Blender, Layer1
                // and Parent are inactive in the hierarchy, so GameObject.Find and player commands
                // miss them. Wire still fills fields with them, because it searches Engine.objects
                // directly.
                bg1.SetActive(false);
                // These buttons start disabled: Engine skips a disabled behaviour's Update, and
                // tk2dButton ignores OnMouseUp until something enables it.
                Button(Spr("On"), kitchen, "Click_fire_Btn", false);
                Button(Spr("On1"), kitchen, "Mix_Candy", false);
                // At y = 7, Next lies above the top edge of the view, which ends at y = 5.
                Button(Spr("Next", 2.15f, 7), kitchen, "Click_Next");
                Particles("Particle_1 Particle_Powder Particle_Fire Particle_Smoke");
                Sounds("Click_Sound Clapping_S Particle_S Blender_S Water_S Powder_S Fire_S");
                // "Jug2=Jug1" fills Scene3's field Jug2 with the object Jug1. Fields with no alias
                // are filled by their own name.
                Wire(kitchen, "Jug2=Jug1");
                break;
            case 4:
                var result = Script<Scene4>("Scene4");
                Spr("Color1");
                Button(Spr("Replay"), result, "Replay1");
                Button(Spr("Home"), result, "Home1");
                Button(Spr("Rate"), result, "Rate1");
                Sounds("Clapping_S Click_Sound");
                Wire(result);
                break;
            case 5:
                var mould = Script<Scene5>("Scene5");
                Spr("Bowl2", 4, 3.01f).AddComponent<Drag>();
                Sprites("Bowl_L Container Lipsclor Cover Ind");
                // The Image's fill starts at 0; its setter clamps any value to the range 0 to 1.
                O("Fill_Obj").AddComponent<Image>().fillAmount = 0;
                Spr("LipC", 2.5f, -2);
                var fridge = Spr("Fridge", 0, 8);
                // Door is a child of Fridge at the same place, so it moves with the fridge.
                Button(Spr("Door", 0, 8, 0, fridge.transform), mould, "Open_door");
                Button(Spr("Replay", 0, 7), mould, "Replay");
                Particles("Particle_M Particle_2");
                Sounds("Powder_Sound Clapping_S Click_Sound");
                Wire(mould, "Bowl=Bowl2", "Stick=LipC");
                break;
            case 6:
                var face = Script<Scene6>("Scene6");
                // For i = 1 to 4 this gives y = 3.6, 2.4, 1.2 and 0 at x = -1.2; Item1 to Item4
                // are placed there.
                face.Pos = Enumerable.Range(1, 4).Select(i => new Vector3(-1.2f, 4.8f - 1.2f * i)).ToArray();
                for (int i = 1; i < 5; i++)
                {
                    Spr("Item" + i, face.Pos[i - 1].x, face.Pos[i - 1].y).AddComponent<tk2dButton>();
                    Spr("Btn" + i).AddComponent<tk2dButton>();
                }
                // Panel1 to Panel10 exist but start hidden, so Find cannot reach them until they
                // are shown.
                for (int i = 1; i < 11; i++) O("Panel" + i).SetActive(false);
                Sprites("Lip Lips2 Blushon Blushon2");
                Spr("Blu1", alpha: 0);
                Spr("Blu2", alpha: 0);
                Spr("Ind1").SetActive(false);
                Spr("Ind2").SetActive(false);
                Spr("Lipstick", 6.55f, 3.13f, -1).AddComponent<Lips_Trigger>();
                Spr("Blushon_Stick", 6.55f, 1.02f, -1);
                // 96 lip pieces of 0.1 x 0.1 in 6 rows, x 1.07 to 2.57 and y 0.67 to 1.17.
                var masks = O("Masks");
                // i % 16 gives the column (0 to 15) and i / 16 the row (0 to 5). For example, i =
                // 17 lands at (1.17, 0.77), and i = 95, the last piece, at (2.57, 1.17).
                for (int i = 0; i < 96; i++)
                {
                    var piece = Spr("Mask" + (i + 1), 1.07f + i % 16 * 0.1f, 0.67f + i / 16 * 0.1f, 0, masks.transform);
                    piece.tag = "Lips";
                    // Each piece gets a 0.1 box collider, so pieces only touch their neighbours'
                    // edges and never overlap them.
                    piece.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
                }
                foreach (var name in "Patterns_Parent Texture_Parent BlPatterns_P BlTexture_P EyeC_P EyeTx_P EyeTop_P EyeLashes".Split(' ')) O(name);
                Particles("Particle_1");
                Sounds("Click_Sound Click_Sound2 Particle_S");
                Button(Spr("Home"), face, "Home1");
                Button(Spr("Reset"), face, "Reset");
                Wire(face, "B_Stick=Blushon_Stick");
                break;
        }
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates even under a
    /// parent.
    /// </summary>
    static GameObject O(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Spr(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, float alpha = 1)
    {
        var g = O(name, x, y, z, parent);
        var r = g.AddComponent<SpriteRenderer>();
        // Each placeholder sprite takes the object's own name; this is the "sprite=" that Show
        // prints.
        r.sprite = new Sprite { name = name };
        r.color = new Color(1, 1, 1, alpha);
        return g;
    }

    static void Sprites(string names) { foreach (var n in names.Split(' ')) Spr(n); }
    static void Sounds(string names) { foreach (var n in names.Split(' ')) O(n).AddComponent<AudioSource>(); }
    static void Particles(string names) { foreach (var n in names.Split(' ')) O(n).AddComponent<ParticleSystem>(); }
    static T Script<T>(string name) where T : MonoBehaviour => O(name).AddComponent<T>();

    /// <summary>
    /// tk2dButton requires a BoxCollider, which AddComponent adds. Engine.Press needs that collider
    /// before it sends OnMouseDown and holds the object for the OnMouseUp that fires the message.
    /// </summary>
    static void Button(GameObject g, MonoBehaviour target, string message, bool enabled = true)
    {
        var b = g.AddComponent<tk2dButton>();
        b.targetObject = target.gameObject;
        b.messageName = message;
        b.enabled = enabled;
    }

    // A prefab is an object outside the scene, so GameObject.Find does not see it.
    static GameObject Prefab(string name)
    {
        // Removing the object from Engine.objects also keeps Load from killing it and Frame from
        // running it; only Instantiate copies reach the scene, named with "(Clone)".
        var g = Spr(name);
        Engine.objects.Remove(g);
        return g;
    }

    // Fills each public field from its name (or "Field=Object" in aliases): the scene's object, a
    // placeholder sprite, or 8 placeholder sprites, prefabs or colours.
    static void Wire(MonoBehaviour b, params string[] aliases)
    {
        var eight = Enumerable.Range(1, 8);
        foreach (var f in b.GetType().GetFields())
        {
            // The first alias whose left side equals the field name gives the object name;
            // otherwise the field's own name is used.
            var n = aliases.Select(a => a.Split('=')).Where(a => a[0] == f.Name).Select(a => a[1]).FirstOrDefault() ?? f.Name;
            // For example, a field Bowl with alias "Bowl=Bowl2" gets the last object named Bowl2,
            // or null if there is none. A Sprite[] field X gets sprites X1 to X8, and a
            // GameObject[] field X gets prefabs X1 to X8. A Color[] field gets eight default
            // colours, and fields of other types keep their value.
            f.SetValue(b, f.FieldType.Name switch
            {
                "GameObject" => (object)Engine.objects.LastOrDefault(o => o.name == n),
                "Sprite" => new Sprite { name = n },
                "Sprite[]" => eight.Select(i => new Sprite { name = n + i }).ToArray(),
                "GameObject[]" => eight.Select(i => Prefab(n + i)).ToArray(),
                "Color[]" => new Color[8],
                _ => f.GetValue(b)
            });
        }
    }
}
