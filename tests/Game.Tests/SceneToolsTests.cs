/*
 * Several scene components are tested by driving them directly. Camera pinch and twist come from
 * set touches, skinned parts are merged into one mesh, and a screenshot is composed from cameras
 * and shared through an Android intent. Curved text bends its vertices, and a visual config copies
 * textures onto each part's own material. Each test builds its objects, activates them or runs the
 * engine loop, and reads back the numbers or calls they produce.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneToolsTests : EngineTest
{
    /// <summary>
    /// A touch at height 100 that moved sideways by dx in this frame.
    /// </summary>
    static Touch Moved(float x, float dx) { return new Touch { position = new Vector2(x, 100f), deltaPosition = new Vector2(dx, 0f), phase = TouchPhase.Moved }; }

    [Fact]
    public void PinchScalesAndTwistRotates()
    {
        var model = AddInactive<CameraScaleAndRotateModel>("Model", out GameObject go);
        // The starting scale is set before activation, so the model starts from 0.5.
        model.scaleFactorOnInit = 0.5f;
        go.SetActive(true);

        // Fingers 160 px apart move 20 px outwards each: a 40 px pinch, scaled by pinchSpeed.
        Input.SetTouches(Moved(100f, -20f), Moved(300f, 20f));
        EngineLoop.Run();
        Assert.True(model.IsPinching);
        // From 0.5 to 0.54: the 40 px pinch adds 0.04.
        Assert.Equal(0.54f, model.ScaleFactor, 4);

        // Both fingers move right together: a twist of speed 50^2 / 5000.
        Input.SetTouches(Moved(150f, 50f), Moved(350f, 50f));
        EngineLoop.Run();
        Assert.True(model.IsRotating);
        Assert.Equal(0.5f, model.RotationSpeed, 4);
        // The scale is unchanged because the finger distance stayed at 200.
        Assert.Equal(0.54f, model.ScaleFactor, 4);

        // With no touches at all, rotation stops and its speed returns to 0.
        Input.SetTouches();
        EngineLoop.Run();
        Assert.False(model.IsRotating);
        Assert.Equal(0f, model.RotationSpeed);
    }

    /// <summary>
    /// Builds a minimal mesh with one vertex per weight, where every buffer has the same length and
    /// the triangle indices run from 0 to n-1. The renderer gets the given material and bone list.
    /// </summary>
    static SkinnedMeshRenderer Part(Transform parent, string name, Material material, Transform[] bones, BoneWeight[] weights)
    {
        var mesh = new Mesh();
        mesh.vertices = new Vector3[weights.Length];
        mesh.uv = new Vector2[weights.Length];
        mesh.normals = new Vector3[weights.Length];
        mesh.tangents = new Vector4[weights.Length];
        mesh.triangles = Enumerable.Range(0, weights.Length).ToArray();
        mesh.boneWeights = weights;
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        var smr = go.AddComponent<SkinnedMeshRenderer>();
        smr.sharedMesh = mesh;
        smr.sharedMaterial = material;
        smr.bones = bones;
        return smr;
    }

    [Fact]
    public void SkinnedMeshCombinerMergesChildrenAndRemapsBones()
    {
        var combiner = AddInactive<SkinnedMeshCombiner>("Gladiator", out GameObject root);
        var armature = new GameObject("Armature").transform;
        armature.SetParent(root.transform);
        Transform[] bones = new[] { "Hips", "Spine", "Head", "Hand" }.Select(n => new GameObject(n).transform).ToArray();
        foreach (Transform bone in bones) bone.SetParent(armature);
        var skin = new Material { name = "Skin" };
        // The three weights sum to 1.
        BoneWeight W(int a, int b, int c) { return new BoneWeight { boneIndex0 = a, boneIndex1 = b, boneIndex2 = c, weight0 = 0.5f, weight1 = 0.3f, weight2 = 0.2f }; }
        Part(root.transform, "Body", skin, new[] { bones[0], bones[1], bones[2] }, new[] { W(0, 1, 2), W(1, 2, 0), W(2, 0, 1) });
        // The arm lists Head and Hand in its own order: its local indices 0 and 1 are 2 and 3 combined.
        Part(root.transform, "Arm", new Material { name = "Metal" }, new[] { bones[2], bones[3] }, new[] { W(1, 0, 1), W(0, 1, 0), W(1, 1, 0) });

        // Activation runs the combiner.
        root.SetActive(true);

        SkinnedMeshRenderer combined = root.transform.Find(SkinnedMeshCombiner.SKIN_MESH_NAME).GetComponent<SkinnedMeshRenderer>();
        Mesh mesh = combined.sharedMesh;
        // Body's 3 vertices plus Arm's 3 give 6.
        Assert.Equal(6, mesh.vertexCount);
        Assert.Equal(new[] { "Skin", "Metal" }, combined.sharedMaterials.Select(m => m.name));
        // Arm's triangles are shifted by Body's 3 vertices, so 0, 1, 2 become 3, 4, 5.
        Assert.Equal(new[] { 3, 4, 5 }, mesh.GetTriangles(1));
        // The bone list can hold null entries. The non-null bones keep their order of first
        // appearance.
        Assert.Equal(new[] { "Hips", "Spine", "Head", "Hand" }, combined.bones.Where(b => b != null).Select(b => b.name));
        BoneWeight arm = mesh.boneWeights[3];
        // Arm's W(1, 0, 1) is local Hand, Head, Hand, which becomes the combined indices 3, 2, 3.
        Assert.Equal(new[] { 3, 2, 3 }, new[] { arm.boneIndex0, arm.boneIndex1, arm.boneIndex2 });
        Assert.Equal(4, mesh.bindposes.Length);
        EngineLoop.Run();
        // The merged part objects are only gone after a loop run.
        Assert.Null(root.transform.Find("Arm"));

        // Three parts with three bones each and none shared: nine bones, more than the largest list plus five.
        AddInactive<SkinnedMeshCombiner>("Crowd", out GameObject crowd);
        // These bones are new, unparented objects that no part shares.
        for (int p = 0; p < 3; p++) Part(crowd.transform, "Part" + p, skin, Enumerable.Range(0, 3).Select(b => new GameObject("Bone" + p + b).transform).ToArray(), new[] { W(0, 1, 2) });
        crowd.SetActive(true);
        Assert.Equal(9, crowd.transform.Find(SkinnedMeshCombiner.SKIN_MESH_NAME).GetComponent<SkinnedMeshRenderer>().sharedMesh.bindposes.Length);
    }

    static byte[] FirstPixel(string pngPath)
    {
        byte[] png = File.ReadAllBytes(pngPath);
        var idat = new MemoryStream();
        // Walks the PNG chunks after the 8-byte signature. Each chunk is a 4-byte big-endian
        // length, a 4-byte type, the data and a 4-byte CRC, so each step moves length + 12 bytes.
        for (int i = 8; i < png.Length;)
        {
            int length = (png[i] << 24) | (png[i + 1] << 16) | (png[i + 2] << 8) | png[i + 3];
            if (System.Text.Encoding.ASCII.GetString(png, i + 4, 4) == "IDAT") idat.Write(png, i + 8, length);
            i += length + 12;
        }
        idat.Position = 0;
        var rows = new MemoryStream();
        // The joined IDAT data is one zlib stream.
        new ZLibStream(idat, CompressionMode.Decompress).CopyTo(rows);
        // Skips the first row's filter byte and takes the first pixel's R, G and B. This holds
        // only when that row uses filter type 0.
        return rows.ToArray().Skip(1).Take(3).ToArray();
    }

    [Fact]
    public void ScreenshotComposesCamerasAndIsSharedAsAnImage()
    {
        // A 4×2 screen keeps the image small.
        Screen.width = 4;
        Screen.height = 2;
        var screenshot = new GameObject("Screenshot").AddComponent<InGameScreenshot>();
        Camera ui = new GameObject("UI").AddComponent<Camera>();
        ui.backgroundColor = Color.red;
        Camera models = new GameObject("Models").AddComponent<Camera>();
        models.backgroundColor = new Color(0f, 1f, 0f, 0.5f);
        screenshot.RegisterCamera(ui, CameraForScreenshotEnum.UICamera);
        screenshot.RegisterCamera(models, CameraForScreenshotEnum.ObjectRendererCamera);
        var share = new GameObject("Share").AddComponent<NativeShare>();

        share.ShareScreenshotWithText("My gladiator", false);
        // The share runs across loop frames until the intent is started.
        Assert.True(EngineLoop.RunUntil(() => AndroidJavaObject.calls.Any(c => c.member == "startActivity"), 100));

        string path = share.GetSaveFolderRoot() + share.ScreenshotName;
        // Red UI under a half-transparent green model layer; the front UI camera's clear colour is transparent.
        Assert.Equal(new byte[] { 128, 128, 0 }, FirstPixel(path));
        // The screenshot component is disabled once the capture is done.
        Assert.False(screenshot.enabled);
        var calls = AndroidJavaObject.calls.Select(c => c.ToString()).ToList();
        Assert.Contains("android.content.Intent.setType(image/png)", calls);
        Assert.Contains("java.io.File.<init>(" + path + ")", calls);
        // The file is passed as EXTRA_STREAM through a FileProvider URI.
        Assert.Contains(calls, c => c.StartsWith("android.content.Intent.putExtra(EXTRA_STREAM, android.support.v4.content.FileProvider.getUriForFile"));
        Assert.Contains(calls, c => c.StartsWith("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent"));
    }

    [Fact]
    public void CurvedTextBendsVerticesAlongItsCurve()
    {
        var curved = AddInactive<CurvedText>("Title", out GameObject go);
        ((RectTransform)go.transform).sizeDelta = new Vector2(200f, 50f);
        curved.curveMultiplier = 2f;
        go.SetActive(true);
        var vh = new VertexHelper();
        // Three vertices, at the left edge, the centre and the right edge, all starting at y = 1.
        foreach (float x in new[] { -100f, 0f, 100f }) vh.AddVert(new UIVertex { position = new Vector3(x, 1f, 0f) });

        curved.ModifyMesh(vh);

        float[] ys = Enumerable.Range(0, 3).Select(i => { UIVertex v = new UIVertex(); vh.PopulateUIVertex(ref v, i); return v.position.y; }).ToArray();
        // The vertices are lifted by 0, 10 and 20 from left to right.
        Assert.Equal(new[] { 1f, 11f, 21f }, ys.Select(y => (float)System.Math.Round(y, 3)));

        curved.enabled = false;
        // While disabled, ModifyMesh leaves the vertices alone, so the 21 from the first pass is
        // not bent again.
        curved.ModifyMesh(vh);
        UIVertex last = new UIVertex();
        vh.PopulateUIVertex(ref last, 2);
        Assert.Equal(21f, last.position.y, 3);
    }

    [Fact]
    public void VisualConfigCopiesTexturesOntoEachPartsOwnMaterial()
    {
        var config = AddInactive<UtilsVisualConfig>("Helmet", out GameObject go);
        var mainTex = new Texture2D(1, 1);
        var bump = new Texture2D(1, 1);
        config.originalMaterial = new Material();
        config.originalMaterial.SetTexture("_MainTex", mainTex);
        config.originalMaterial.SetTexture("_BumpMap", bump);
        var partMaterial = new Material { name = "Gold" };
        var part = new GameObject("Crest");
        part.AddComponent<MeshRenderer>();
        // The part brings its own material, "Gold".
        config.visualConfig = new[] { new UtilsVisualConfig.UtilsVisualConfigArray { gameObject = part, material = partMaterial } };

        go.SetActive(true);

        Material used = part.GetComponent<Renderer>().sharedMaterial;
        // The " (Instance)" suffix shows the renderer uses a copy of the part's material, not the
        // material itself.
        Assert.Equal("Gold (Instance)", used.name);
        Assert.Same(mainTex, used.GetTexture("_MainTex"));
        Assert.Same(bump, used.GetTexture("_BumpMap"));
        // The original material has no _MOSE texture, so none is copied.
        Assert.Null(used.GetTexture("_MOSE"));
        // The part's source material keeps no texture.
        Assert.Null(partMaterial.GetTexture("_MainTex"));
    }

    [Fact]
    public void InspectorExampleMethodChangesItsField()
    {
        var example = new GameObject("Example").AddComponent<AIExample2_Inspect>();
        example.MyProperty = 2.5f;
        example.MyMethod();
        // A property value of 2.5 leaves myField at 3.5 after the method runs.
        Assert.Equal(3.5f, example.myField);
    }
}
