/*
 * These tests check three effect components by driving them through the Host frame loop after
 * Host.Reset: a one-shot particle effect that removes or deactivates itself, a skin picker that
 * swaps materials on child renderers, and a wireframe toggle answering a click in OnGUI. The
 * timing checks are made at the seconds passed to Host.Run.
 */
using UnityEngine;
using Xunit;

public class J33_EffectsTests
{
    static ParticleSystem Explosion(bool onlyDeactivate)
    {
        GameObject go = new GameObject("CFX_Explosion");
        // The object stays inactive while its components are added and the flag is set, so the
        // auto-destruct component first runs, on activation, with OnlyDeactivate already chosen.
        go.SetActive(false);
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        ps.loop = false;
        // One second of emission plus a 0.5 s lifetime means the last particles can live until
        // about 1.5 s, between the 1.2 s and 1.8 s checks.
        ps.duration = 1f;
        ps.startLifetime = 0.5f;
        go.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
        go.SetActive(true);
        ps.Play();
        return ps;
    }

    [Fact]
    public void J33_AnEffectDestroysItselfOnceItsParticlesAreGone()
    {
        Host.Reset();
        ParticleSystem ps = Explosion(false);
        Host.Run(1.2f, 0.1f);
        // A Unity object converts to false once destroyed, so this checks that the effect still
        // exists.
        Assert.True(ps.gameObject);
        // 1.2 + 0.6 = 1.8 s, past the 1.5 s when the last particle dies.
        Host.Run(0.6f, 0.1f);
        Assert.False(ps.gameObject);
    }

    [Fact]
    public void J33_AnEffectThatOnlyDeactivatesChecksAgainWhenReused()
    {
        Host.Reset();
        ParticleSystem ps = Explosion(true);
        Host.Run(2f, 0.1f);
        Assert.True(ps.gameObject);
        Assert.False(ps.gameObject.activeSelf);

        // Reactivating and replaying has to start the check over, so the 1.2 s and 1.8 s timings
        // from the first test apply again.
        ps.gameObject.SetActive(true);
        ps.Play();
        Host.Run(1.2f, 0.1f);
        Assert.True(ps.gameObject.activeSelf);
        Host.Run(0.6f, 0.1f);
        Assert.False(ps.gameObject.activeSelf);
    }

    [Fact]
    public void J33_RandomSkinSwapsTheSourceMaterialAndThenItsOwnChoice()
    {
        Host.Reset();
        Material source = new Material((Shader)null) { name = "Source" };
        Material glass = new Material((Shader)null) { name = "Glass" };
        Material[] skins = { new Material((Shader)null) { name = "Red" }, new Material((Shader)null) { name = "Blue" } };
        GameObject person = new GameObject("Person");
        person.SetActive(false);
        MeshRenderer body = new GameObject("Body").AddComponent<MeshRenderer>();
        body.transform.SetParent(person.transform);
        // The source sits in the second slot, so the checks also prove that the other slot and the
        // slot order stay as they were.
        body.sharedMaterials = new[] { glass, source };
        RandomSkin skin = person.AddComponent<RandomSkin>();
        skin.sourceMaterial = source;
        skin.targetMaterialList.AddRange(skins);
        skin.GetRendererList();
        person.SetActive(true);

        Host.Frame();
        Assert.Contains(skin.nowUsedMaterial, skins);
        Assert.Equal(new[] { glass, skin.nowUsedMaterial }, body.sharedMaterials);

        // With the current choice removed, one skin is left, so the pick is certain and the slot
        // now holding the earlier choice must get it.
        skin.targetMaterialList.Remove(skin.nowUsedMaterial);
        skin.RandomSkip();
        Assert.Equal(new[] { glass, skin.targetMaterialList[0] }, body.sharedMaterials);
    }

    [Fact]
    public void J33_AClickOnTheWireframeToggleSwitchesTheMeshesOff()
    {
        Host.Reset();
        // Only the first frame runs with level 50; the lower level is set after it.
        SystemInfo.graphicsShaderLevel = 50;
        GameObject model = new GameObject("Model");
        MeshRenderer body = model.AddComponent<MeshRenderer>();
        MeshRenderer wheel = new GameObject("Wheel").AddComponent<MeshRenderer>();
        wheel.transform.SetParent(model.transform);
        Wireframe wireframe = model.AddComponent<Wireframe>();
        Host.Frame();
        SystemInfo.graphicsShaderLevel = 30;
        Assert.True(model.activeSelf);

        // Both clicks are near the bottom of the screen; the click at x 300 leaves the renderers
        // alone, the one at x 20 turns off the root's and the child's.
        Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(300, Screen.height - 20) };
        wireframe.SendMessage("OnGUI");
        Assert.True(body.enabled && wheel.enabled);
        Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(20, Screen.height - 20) };
        wireframe.SendMessage("OnGUI");
        Assert.False(body.enabled || wheel.enabled);
    }
}
