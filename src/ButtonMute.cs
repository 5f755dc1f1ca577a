/*
 * A button that flips the global audio mute through AudioUtil and shows MutedText or UnMutedText
 * on its first child Text, so the label matches the current state from Awake onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMute : MonoBehaviour {
	public string MutedText = "";
    public string UnMutedText = "";

    public void Awake(){
        this._refresh();
    }    

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
	}

    private void _refresh() {
        Text label = this.gameObject.GetComponentInChildren<Text>();
        if (AudioUtil.IsAudioMuted())
        {
            label.text = this.MutedText;
        }
        else{
            label.text = this.UnMutedText;
        }        
    }

    public void ToggleMute(){
        if (AudioUtil.IsAudioMuted())
        {
            AudioUtil.UnMuteAudio();
        }
        else
        {
            AudioUtil.MuteAudio();
        }
        // The state is read again after the toggle, so the label follows what AudioUtil now
        // reports.
        this._refresh();
    }


}
