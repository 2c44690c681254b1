/*
 * Loads a scene asynchronously and reports progress to a callback. loadScene keeps the given
 * GameObject alive across the load, attaches a Preloader to it and starts the load. Update then
 * polls every frame, sending each new progress value with false; once the load is done it calls
 * back once with 1 and true and destroys the carrier object.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {
	public delegate void LOAD_PROGRESS_CHANGED(float _progress, bool _bLoadCompleted);

	LOAD_PROGRESS_CHANGED callback;
	AsyncOperation async;							// Stores the status of async operation
	/// <summary>
	/// Starts at -1 so the first value polled, even 0, counts as a change and is reported.
	/// </summary>
	float progress = -1f;

	public static void loadScene(string _sScene, LOAD_PROGRESS_CHANGED _callback, GameObject _gameObjectOfCurrentScene) {
		loadScene(0, _sScene, _callback, _gameObjectOfCurrentScene);
	}
	
	public static void loadScene(int _dScene, LOAD_PROGRESS_CHANGED _callback, GameObject _gameObjectOfCurrentScene) {
		loadScene(_dScene, null, _callback, _gameObjectOfCurrentScene);
	}

	static void loadScene(int _dScene, string _sScene, LOAD_PROGRESS_CHANGED _callback, GameObject _gameObjectOfCurrentScene) {
		DontDestroyOnLoad(_gameObjectOfCurrentScene);
		_gameObjectOfCurrentScene.AddComponent<Preloader>();			
		Preloader l = _gameObjectOfCurrentScene.GetComponent<Preloader>();
		l.callback = _callback;
		// A null name selects the index overload; the name overload passes index 0, which goes
		// unused here.
		l.async = _sScene!=null ? Application.LoadLevelAsync(_sScene) : Application.LoadLevelAsync(_dScene);
	}

	void Update()
	{
		if( async.isDone ) {
			async = null;
			// Destroy takes effect only after this frame, so the callback below still runs.
			Destroy(gameObject);
			if(callback!=null) {
				callback(1, true);
				callback = null;
			}
		} else if( async.progress!=progress ) {
			if(callback!=null)
				callback(progress = async.progress, false);
		}
	}
}
