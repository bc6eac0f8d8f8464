/*
 * Creates scene sprites through TSprite.Create with their own static ID counter and does not call
 * Init.
 */
using UnityEngine;

public class SceneSprFactory
{
    public static int SceneSprIDCounter = 0;

    public static SceneSprite CreateSceneSpr(SpriteInfo info)
    {
        return TSprite.Create<SceneSprite>(info, SpriteManager.SPRITE_TYPE_SCENE, SceneSprIDCounter++);
    }
}
