/*
 * Plays every sound through one shared AudioSource, taken from UIGlobal via Injector and cached.
 * Each playback method first checks the mute flag, then sets a clip and plays it. Symbol and
 * category names are looked up in a fixed order: a custom recording in persistent data, then a
 * downloaded .ogg, then a .mp3, then a clip under Resources/Audio. The .ogg and .mp3 files load in
 * coroutines, so those paths need a MonoBehaviour to run them. ResetAudioSettings clears the cache
 * so the next call fetches the source again and reapplies the stored mute setting.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Model.Symbol;
using Model.Emotion;
using UnityEngine.UI;

public class AudioUtil {
	private static AudioUtil _audioUtil;

	private static AudioSource _audioSource;

	private static App _app = null;

	/// <summary>
	/// Creates the instance lazily on the first call; the static members do not use it.
	/// </summary>
	public static AudioUtil I() {
		if (_audioUtil == null) {
			_audioUtil = new AudioUtil();
		}

		return _audioUtil;
	}

	public static void ResetAudioSettings() {
		// force the object to be created anew, otherwise audio settings might be unreachable
		_audioSource = null;
	}

	/// <summary>
	/// The first call needs UIGlobal and App already bound in Injector. The mute flag is copied
	/// from App only when the source is fetched, not on later calls.
	/// </summary>
	private static AudioSource _getAudioSource() {
		if (_audioSource == null) {
			_audioSource = Injector.Resolve<UIGlobal>().Audio;
			App app = Injector.Resolve<App>();
			_audioSource.mute = app.IsAudioMute;
		}

		return _audioSource;
	}

	public static void SetClip(AudioClip audioClip) {
		_getAudioSource().clip = audioClip;
	}

	public static AudioClip GetClip() {
		return _getAudioSource().clip;
	}

	public static void Play() {
		// The mute check also fetches the source, so the later calls in these methods find the
		// cached field filled.
		if (IsAudioMuted()) {
			return;
		}

		_getAudioSource().Play();
	}

	public static bool HasClip() {
		return _getAudioSource().clip != null;
	}

	public static void TrimSilence() {
		SetClip(SavWav.TrimSilence(_getAudioSource().clip, 0.01f));
	}

	public static void SaveClip(string persistentFilePath) {
		SavWav.Save(persistentFilePath, _getAudioSource().clip );
	}

	public static bool IsPlaying() {
		return _getAudioSource().isPlaying;
	}

	public static void PlayCustomAudioClip(string audioFilePath) {
		if (IsAudioMuted()) {
			return;
		}

		byte[] audioData =  File.ReadAllBytes (audioFilePath);
		_getAudioSource().clip = OpenWavParser.ByteArrayToAudioClip (audioData, "", false);

		// Reads the field directly because the call on the line above has just filled the cache.
		_audioSource.Play ();
	}

	public static IEnumerator PlayPersistentAudioClipMP3(string audioFilePath) {

		if (IsAudioMuted()) {
			yield return null;
		}

		// On a network or HTTP error nothing plays and the current clip stays as it was.
		using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(audioFilePath, AudioType.MPEG))
		{
			yield return www.SendWebRequest();
			if (!www.isNetworkError && !www.isHttpError)
			{			
				_getAudioSource().clip = DownloadHandlerAudioClip.GetContent(www);
				_audioSource.Play();
			}
		}
	}

	public static IEnumerator PlayPersistentAudioClipOGG(string audioFilePath) {
		if (IsAudioMuted()) {
			yield return null;
		}

		using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(audioFilePath, AudioType.OGGVORBIS))
		{
			yield return www.SendWebRequest();
			if (!www.isNetworkError && !www.isHttpError)
			{			
				_getAudioSource().clip = DownloadHandlerAudioClip.GetContent(www);
				_audioSource.Play();
			}
		}
	}

	public static void PlayDefaultAudioClip(string clipName) {
		if (IsAudioMuted()) {
			return;
		}

		_getAudioSource().clip = Resources.Load<AudioClip>("Audio/" + clipName);
		_audioSource.Play ();
	}

	public static void PlayOneShot(AudioClip audioClip) {
		if (IsAudioMuted()) {
			return;
		}

		_getAudioSource().PlayOneShot(audioClip);
	}

	public IEnumerator PlaySymbolAudioClip(BaseSymbol symbol, AudioSource audioPlayer) {
		return null;
	}

	public static void PlaySymbolAudioClip(string clipName, MonoBehaviour monoBehaviour) {
		if (IsAudioMuted()) {
			return;
		}

		// load custom audio
		string path;
		// The custom recording takes priority over downloaded and built-in audio with the same
		// clip name.
		path = Path.Combine(Application.persistentDataPath, UIAudioRecorder.GetCustomAudioPath(clipName));
		if (File.Exists(path)) {
			PlayCustomAudioClip (path);
			return;
		}
		// load downloaded audio
		path = Path.Combine (Application.persistentDataPath, "assets", "Audio", clipName + ".ogg");
		if (File.Exists(path)) {
			monoBehaviour.StartCoroutine (AudioUtil.PlayPersistentAudioClipOGG ("file://" + path));
			return;
		}

		// mp3
		path = Path.Combine (Application.persistentDataPath, "assets", "Audio", clipName + ".mp3");
		if (File.Exists(path)) {
			monoBehaviour.StartCoroutine (AudioUtil.PlayPersistentAudioClipMP3 ("file://" + path));
			return;
		} else {
			// Falls back to Resources/Audio/<clipName>; Resources.Load returns null when no such
			// asset exists.
			AudioUtil.PlayDefaultAudioClip (clipName);
			return;
		}		
	}

	public IEnumerator PlayCategoryAudioClip(Category cat, AudioSource audioPlayer) {
		return null;
	}
	/// <summary>
	/// Returns null on every path. Playback starts at once, or as a coroutine on monoBehaviour, so
	/// callers have nothing to iterate.
	/// </summary>
	public static IEnumerator PlayCategoryAudioClip(string clipName, MonoBehaviour monoBehaviour) {
		if (IsAudioMuted()) {
			return null;
		}

		// load custom audio
		string path;
		path = Path.Combine(Application.persistentDataPath, UIAudioRecorderCategory.GetCustomAudioPath(clipName));
		if (File.Exists(path)) {
			PlayCustomAudioClip (path);
			return null;
		}

		path = Path.Combine (Application.persistentDataPath, "assets", "Audio", clipName + ".ogg");
		if (File.Exists(path)) {
			monoBehaviour.StartCoroutine (PlayPersistentAudioClipOGG ("file://" + path));
			return null;
		}

		// mp3
		path = Path.Combine (Application.persistentDataPath, "assets", "Audio", clipName + ".mp3");
		if (File.Exists(path)) {
			monoBehaviour.StartCoroutine (PlayPersistentAudioClipMP3 ("file://" + path));
			return null;
		} else {
			PlayDefaultAudioClip (clipName);
			return null;
		}		
	}

	public static IEnumerator PlayEmotionAudioClip(Basic emotion, MonoBehaviour monoBehaviour) {

		if (IsAudioMuted()) {
			return null;
		}

		// Loads the clip from Resources at Emotions/audio/<gender>/<emotion>.
		_getAudioSource().clip = Resources.Load<AudioClip>("Emotions/audio/" + emotion.gender + "/" + emotion.emotion);
		_audioSource.Play ();
		return null;
	}

	public static IEnumerator PlaySituationTemplateAudioClip(string situation)  {
		if (IsAudioMuted()) {
			return null;
		}
		// The template looked up for the situation supplies the clip name through its Zvuk field.
		UISituationTemplateList.TemplateListItem template = _GetApp().GetSituationTemplate(situation);
		_getAudioSource().clip = Resources.Load<AudioClip>("Situations/templates_audio/" + template.Zvuk);
		_audioSource.Play ();
		return null;
	}

	public static void MuteAudio() {
		// Mutes the source right away and saves the flag in App's config, so a source fetched
		// later starts muted. UnMuteAudio mirrors this.
		_getAudioSource().mute = true;
		App app = Injector.Resolve<App>();
		app.IsAudioMute = true;
		app.SaveConfig();
	}

	public static void UnMuteAudio() {
		_getAudioSource().mute = false;
		App app = Injector.Resolve<App>();
		app.IsAudioMute = false;
		app.SaveConfig();
	}

	/// <summary>
	/// Reads the source's own mute flag. App's flag only seeds it when the source is fetched.
	/// </summary>
	public static bool IsAudioMuted() {
		return _getAudioSource().mute;
	}

	/// <summary>
	/// Caches App separately from the source; ResetAudioSettings does not clear this cache.
	/// </summary>
	private static App _GetApp() {
		if (_app == null) {
			_app = Injector.Resolve<App>();
		}
		return _app;
	}
}
