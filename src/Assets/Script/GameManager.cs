/*
 * Drives the scene. Awake caps the frame rate at 80 and stores the instance. Start puts GameState
 * into the loading state, and each Update ticks GameState and then ResManager. The static wrappers
 * forward Invoke and coroutine calls to the stored instance, so code that is not a MonoBehaviour
 * can schedule work. They need Awake to have run and the object to be alive.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Typed as MonoBehaviour because the wrappers only use its scheduling methods.
    /// </summary>
    private static MonoBehaviour ins;
    private GameState gameState;
    #region
    void Awake()
    {
        ins = this;
        Application.targetFrameRate = 80;
    }

    void OnDestroy()
    {
        ins = null;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake in the loaded scene, so GameState.GetIns is already set if
        // its object is active there.
        gameState = GameState.GetIns();
        gameState.SwitchState(GameState.GS_GAME_LOADING);
    }

    // Update is called once per frame
    void Update()
    {
        // Game-state logic runs before the resource manager's tick in each frame.
        gameState.tUpdate();
        ResManager.GetIns().tUpdate();
    }
    #endregion

    #region
    public static void CancelInvoke()
    {
        ins.CancelInvoke();
    }

    public static void CancelInvoke(string methodName)
    {
        ins.CancelInvoke(methodName);
    }

    public static void Invoke(string methodName, float time)
    {
        ins.Invoke(methodName, time);
    }

    public static void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        ins.InvokeRepeating(methodName, time, repeatRate);
    }

    public static bool IsInvoking()
    {
        return ins.IsInvoking();
    }

    public static bool IsInvoking(string methodName)
    {
        return ins.IsInvoking(methodName);
    }

    public static void print(object message)
    {
        // Does not use ins, so it works even before Awake.
        MonoBehaviour.print(message);
    }

    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        return ins.StartCoroutine(routine);
    }

    public static Coroutine StartCoroutine(string methodName)
    {
        return ins.StartCoroutine(methodName);
    }

    public static Coroutine StartCoroutine(string methodName, object value)
    {
        return ins.StartCoroutine(methodName, value);
    }

    public static Coroutine StartCoroutine_Auto(IEnumerator routine)
    {
        return ins.StartCoroutine_Auto(routine);
    }

    public static void StopAllCoroutines()
    {
        ins.StopAllCoroutines();
    }

    public static void StopCoroutine(string methodName)
    {
        ins.StopCoroutine(methodName);
    }
    #endregion
}
