using UnityEngine;

[System.Serializable]
public struct _Skyboxes
{ // what kind of  a sikybox is it
    public string name;
    public Material Skybox; // which skybox image to set
    public Cubemap reflection; // for the reflectons
    /// <summary>
    /// Needs at least three colours: sky, equator, ground.
    /// </summary>
    public Color[] Gradient; // Color setup for the skybox ( top, middle, bottom)
    public Color SunColor; // color of the sun
};

[System.Serializable]
public struct Level_Skin // level skin so that all the levels look different in the same game mode
{
    public string name;
    public Texture[] Textures; // a skin from an array of skins

};

public class SkyboxManager : MonoBehaviour
{

    public int LevelSkin; // by number and by game mode

    public Light Sun; // Main Directional Light (lighting for the game)

    public int skyboxindex; // each skybox has the different setup
    public _Skyboxes[] Skyboxes = new _Skyboxes[4];

    public Level_Skin[] Skins = new Level_Skin[2];

    public Material[] LevelMaterials = new Material[5]; // if the game is not in the classic mode it applies multiple materials and has diffrent textures

    void Start()
    {
        // The theme indexes Skins, so it must be smaller than Skins.Length.
        LevelSkin = GameManager.instance.LevelManager[GameManager.instance.CurrentLevel].theme; // if 0 than the world is the classic one, if not than another does not have seasons

        // -1 picks one of skyboxes 0..3; Random.Range with ints leaves out the upper bound.
        if (skyboxindex == -1) skyboxindex = Random.Range(0, 4); // if the game myt is classic take the random theme

        // 4 is turned into 3; any other value of 5 or more is still out of range.
        if (skyboxindex == 4) skyboxindex = 3; // not random anymore, this is a test case, if exceeds the number of skyboxes

        // Setting up all the colors and skyboxes from the settings
        RenderSettings.skybox = Skyboxes[skyboxindex].Skybox;
        RenderSettings.ambientSkyColor = Skyboxes[skyboxindex].Gradient[0];
        RenderSettings.ambientEquatorColor = Skyboxes[skyboxindex].Gradient[1];
        RenderSettings.ambientGroundColor = Skyboxes[skyboxindex].Gradient[2];
        RenderSettings.customReflection = Skyboxes[skyboxindex].reflection;
        Sun.color = Skyboxes[skyboxindex].SunColor;

        // Each skin needs at least as many textures as LevelMaterials has entries, 5 by default.
        // This changes shared material assets, so the change lasts beyond this scene.
        for (int i = 0; i < LevelMaterials.Length; i++) LevelMaterials[i].SetTexture(Shader.PropertyToID("_MainTex"), Skins[LevelSkin].Textures[i]);
        // load the materials, 5 different materials per level (3 have different textures)
    }

    void Update() { }

}
