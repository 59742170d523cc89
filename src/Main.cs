/*
 * Awake builds the camera rig, the "game" object with its managers and colour targets, the pool,
 * the effect objects and the Canvas, and only then starts SocialHelper and opens the first screen.
 * The order matters at the end. UIManager.ShowUI finds "Canvas" by name and parents the new screen
 * to it, so the Canvas has to exist by then. Child parents each new object with worldPositionStays
 * false, so positions set afterwards, like CameraLook's (1, 1, 0), are relative to the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

/// <summary>
/// The start, the scene's one authored object: builds the scene that the scripts expect, starts the
/// share SDK and opens the first screen.
/// </summary>
public class Main : MonoBehaviour
{
    void Awake()
    {
        // The camera rig: BattleCamera flies it, CameraLook steers it, starting off the tunnel's axis.
        GameObject rig = new GameObject("BattleCamera");
        rig.AddComponent<BattleCamera>();
        GameObject look = Child("CameraLook", rig);
        look.transform.localPosition = new Vector3(1, 1, 0);
        look.AddComponent<CameraLook>();
        GameObject mainCamera = Child("Main Camera", look);
        // The tag is what Camera.main matches on, so this camera becomes the main one.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Animator>();

        GameObject game = new GameObject("game");
        game.AddComponent<Animator>();
        game.AddComponent<Battle>();
        game.AddComponent<BuffManager>();
        ColorManager colorManager = game.AddComponent<ColorManager>();
        // The point light sits on the "game" object itself; ColorManager holds it and the two
        // shooting-star renderers as the targets it colours.
        colorManager.pointLight = game.AddComponent<Light>();
        colorManager.shootingStar = Child("shootingStar", game);
        colorManager.shootingStar.AddComponent<Renderer>();
        colorManager.shootingStarCube = Child("shootingStarCube", game);
        colorManager.shootingStarCube.AddComponent<Renderer>();
        game.AddComponent<BattleTubeManager>();
        game.AddComponent<BattleLineManager>();

        // The pool registers itself under its GameObject's name, so it is reached as
        // PoolManager.Pools["battle"].
        new GameObject("battle").AddComponent<SpawnPool>();
        GameObject fx = new GameObject("FX");
        fx.AddComponent<Animator>();
        fx.AddComponent<FX>();
        GameObject holeEffect = new GameObject("HoleEffect");
        holeEffect.AddComponent<Animator>();
        holeEffect.AddComponent<HoleEffect>();
        new GameObject("BlockPlane").AddComponent<BlockPlane>();

        // This has to be created before ShowUI below, which looks the Canvas up by name.
        GameObject canvas = new GameObject("Canvas");
        GameObject frontSight = Child("FrontSight", canvas);
        frontSight.AddComponent<Image>();
        frontSight.SetActive(false);

        SocialHelper.Start();
        // needTutorial reads 1 when no value is stored, so a first launch opens TutorialUI, and
        // later launches open BattleStartUI once it is cleared.
        UIManager.ShowUI(PlayerProfile.needTutorial ? UIID.TutorialUI : UIID.BattleStartUI);
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
