/*
 * Wraps Unity's SceneManager in a ScriptableObject that tracks scenes in LoadedScenes, an ordered
 * list whose first entry is the scene active at Initialize; Initialize must run before anything
 * reads the list. Loads go through LoadSceneAsync, which refuses most already-loaded scenes.
 * Additive loads append their scene once the load completes, and the close and disable calls treat
 * the entries before a named scene as the ones to unload or deactivate. The lookup helpers search
 * only a scene's root objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///     GameSceneManager use Unity Scene Manager SO wrapper.
///     With this manager we can easily load additional levels, works with scenes and different objects in them.
/// </summary>
public class GameSceneManager : ScriptableObject
{
    public List<Scene> LoadedScenes { get; set; }

    public Scene activeScene => SceneManager.GetActiveScene();

    public void Initialize()
    {
        LoadedScenes = new List<Scene>();
        LoadedScenes.Add(SceneManager.GetActiveScene());
        SceneManager.activeSceneChanged += ChangedScene;
    }


    private void ChangedScene(Scene scene1, Scene scene2)
    {
    }

    private void UnloadScene(Scene scene)
    {
        Debug.Log("UnloadedScene " + scene.name);
        Resources.UnloadUnusedAssets();
    }

    private IEnumerator LoadedScene(Scene scene, LoadSceneMode mode)
    {
        SceneManager.SetActiveScene(scene);
        while (true)
        {
            if (scene.isLoaded)
            {
                if (mode != LoadSceneMode.Additive) LoadedScenes.Clear();
                LoadedScenes.Add(scene);
                yield break;
            }

            yield return null;
        }
    }

    public AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
    {
        // An already-loaded scene is loaded again only when its name contains "Combat"; any other
        // loaded scene is refused with null, so callers must handle a null operation.
        if (!SceneManager.GetSceneByName(name).isLoaded ||
            name.Contains("Combat"))
            return SceneManager.LoadSceneAsync(name, mode);

        Debug.LogWarningFormat("Scene {0} already loaded. Loading interrupted", name);
        return null;
    }

    /// <summary>
    ///     Main load call.
    /// </summary>
    public void LoadSceneByName(string name, SceneGroups groupName, bool withLoadScreen = true)
    {
        // Always loads in Single mode; groupName and withLoadScreen are not read.
        LoadSceneAsync(name);
    }

    public void LoadSceneByIndex(int buildIndex)
    {
        Debug.Log($"Load {buildIndex} level was asked by index");

        // The build index is resolved to a scene name through the build list, so the scene need
        // not be loaded.
        var path = SceneUtility.GetScenePathByBuildIndex(buildIndex);
        LoadSceneAsync(System.IO.Path.GetFileNameWithoutExtension(path));
    }

    public void LoadSceneAdditive(string name)
    {
        Debug.Log($"Load {name} level was asked by name additive");

        var op = LoadSceneAsync(name, LoadSceneMode.Additive);
        // The scene is appended only after the load completes, and nothing is added when the load
        // was refused.
        if (op != null) op.completed += _ => LoadedScenes.Add(SceneManager.GetSceneByName(name));
    }

    public void CloseAdditiveScene()
    {
        Debug.Log($"Unload {LoadedScenes.Last().name} level was asked by name additive");

        SceneManager.UnloadSceneAsync(LoadedScenes.Last());
    }

    public void CloseAdditiveScene(string name)
    {
        Debug.Log($"Unload {name} level was asked by name additive");

        SceneManager.UnloadSceneAsync(LoadedScenes.Find(sc => sc.name == name));
    }

    public void DisableScene(string name)
    {
        var scene = LoadedScenes.Find(sc => sc.name == name);
        var roots = scene.GetRootGameObjects();
        foreach (var gameObject in roots)
            gameObject.SetActive(false);
    }

    public void DisableScene(Scene scene)
    {
        var roots = scene.GetRootGameObjects();
        foreach (var gameObject in roots)
            gameObject.SetActive(false);
    }

    public void DisableScenesHigher(string name)
    {
        // FindIndex gives -1 for an unknown name, which skips the loop. Example: with [A, B, C]
        // and name C the index is 2, so A and B are deactivated and C stays active.
        var index = LoadedScenes.FindIndex(sc => sc.name == name);

        for (var i = 0; i < index; i++)
            DisableScene(LoadedScenes[i]);
    }

    public class Progress
    {
        public float progress;
    }

    public Progress CloseAdditiveScenesHigher(string name)
    {
        Debug.Log($"Unload additive levels higher then {name} level was asked by name additive");
        // An unknown name gives index -1, so Close skips its loop and sets progress to 1 before
        // StartCoroutine returns.
        var index = LoadedScenes.FindIndex(sc => sc.name == name);

        var operation = new Progress();

        // A ScriptableObject cannot run coroutines, so the persistent GameManager hosts Close.
        GameManager.instance.StartCoroutine(Close(index, operation));

        return operation;
    }

    private IEnumerator Close(int index, Progress operation)
    {
        // Progress is divided by index + 1 while index scenes are unloaded; e.g. index 2 gives
        // shares of 1/3, so progress reaches at most about 2/3 before the final assignment sets it
        // to 1.
        var scenesCount = index + 1;
        while (index > 0)
        {
            float lastProgress = 0;
            // Each pass removes the first scene from LoadedScenes before unloading it.
            var scene = LoadedScenes[0];
            LoadedScenes.RemoveAt(0);
            var op = SceneManager.UnloadSceneAsync(scene);
            op.priority = 10;
            Debug.Log("Unload " + scene.name);
            while (!op.isDone)
            {
                // Only the change in this operation's progress since the previous frame is added,
                // so each scene adds at most its own share.
                operation.progress += (op.progress - lastProgress) / scenesCount;
                lastProgress = op.progress;
                yield return null;
            }

            index--;
        }

        operation.progress = 1;
    }

    public void Quit()
    {
        Debug.Log($"Quit was asked");
        Application.Quit();
    }

    public Item GetObjectInScene<Item>(Predicate<Scene> scenePredicate, bool isActive = true) where Item : Component
    {
        var callerPredicate = scenePredicate;
        // A null caller predicate matches any scene; either way the scene must also be loaded.
        scenePredicate = _scene => (callerPredicate == null || callerPredicate(_scene)) && _scene.isLoaded;
        var roots = LoadedScenes.Find(scenePredicate);

        System.Predicate<GameObject> predicate =
            obj => obj.GetComponent<Item>() && (isActive ? obj.gameObject.activeSelf : true);

        var mainObj = Array.Find(roots.GetRootGameObjects(), predicate);

        return mainObj.GetComponent<Item>();
    }

    public Item[] GetObjectsInScene<Item>(Predicate<Scene> scenePredicate, bool isActive = true) where Item : Component
    {
        var roots = LoadedScenes.Find(scenePredicate);

        System.Predicate<GameObject> predicate =
            obj => obj.GetComponent<Item>() && (isActive ? obj.gameObject.activeSelf : true);

        var objs = Array.FindAll(roots.GetRootGameObjects(), predicate);

        System.Converter<GameObject, Item> converter = input => input.GetComponent<Item>();

        var items = Array.ConvertAll(objs, converter);

        return items;
    }

    public Item GetObjectInScene<Item>(Scene scene, bool isActive = true) where Item : Component
    {
        var roots = scene.GetRootGameObjects();

        System.Predicate<GameObject> predicate =
            obj => obj.GetComponent<Item>() && (isActive ? obj.gameObject.activeSelf : true);

        var mainObj = Array.Find(roots, predicate);

        return mainObj.GetComponent<Item>();
    }

    public Item GetObjectInScene<Item>() where Item : Component
    {
        // Searches the active scene's roots with isActive true.
        return GetObjectInScene<Item>(activeScene);
    }
}
