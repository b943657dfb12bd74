/*
 * Records from a microphone into a looping, muted AudioSource. Each frame, loudness is computed as
 * the mean absolute value of 256 output samples, scaled by sensitivity and sourceVolume. The T key
 * starts and stops recording in HoldToSpeak and PushToSpeak modes; ConstantSpeak restarts
 * recording whenever it is not running. OnGUI draws device buttons when several microphones exist
 * or after G clears the selection.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class MicControlC : MonoBehaviour {
	
	public enum micActivation {
		HoldToSpeak,
		PushToSpeak,
		ConstantSpeak
	}
	public micActivation micControl;
	private bool micSelected;
	public float sensitivity = 100f;
	public float loudness{ get; private set;}
	public float ramFlushSpeed = 5f;
	private float ramFlushTimer;
	private int amountSamples = 256;
	
	[Range(0,100)]
	public float sourceVolume = 100f; 
	public bool GuiSelectDevice = true;
	public string selectedDevice {get; private set;}
	private int minFreq;
	private int maxFreq;
	
	void Start() {
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().mute = true;
		// Takes the first device, so at least one microphone must be present.
		selectedDevice = Microphone.devices[0];
		micSelected = true;
		GetMicCaps();
	}
	
	void OnGUI(){
		MicDeviceGUI(Screen.width/2 - 150, Screen.height/2 - 75, 300, 100, 10, -300);
		if (Microphone.IsRecording(selectedDevice) && Event.current.type == EventType.Repaint) {
			// The flush timer advances once a frame, on the repaint event, by the frame's time.
			ramFlushTimer += Time.deltaTime;
			RamFlush();
		}
	}
	
	public void MicDeviceGUI(float left, float top, float width, float height, float buttonSpaceTop, float buttonSpaceLeft){
		if (Microphone.devices.Length > 1 && GuiSelectDevice || !micSelected){
			for (int i = 0; i < Microphone.devices.Length; i++) {
				// With the values passed from OnGUI, width 300 plus spacing -300 keeps every
				// button at the same x, and each one sits 110 pixels below the previous.
				if (GUI.Button(new Rect (left + (width + buttonSpaceLeft) * i, top + (height + buttonSpaceTop) * i, width, height), Microphone.devices[i])){
					StopMicrophone();
					selectedDevice = Microphone.devices[i];
					GetMicCaps();
					StartMicrophone();
					micSelected = true;
				}
			}
		}
			if (Microphone.devices.Length < 2  && !micSelected) {
				selectedDevice = Microphone.devices[0];
				GetMicCaps();
				micSelected = true;
			}
	}
	
	public void GetMicCaps(){
		Microphone.GetDeviceCaps(selectedDevice, out minFreq, out maxFreq);
		// When both limits come back 0, recording falls back to 44100 Hz.
		if(minFreq  + maxFreq ==  0){
			maxFreq = 44100;
		}
	}
	
	public void StartMicrophone(){
		// Records into a looping 10-second buffer at maxFreq and waits until the first samples
		// arrive before playback starts.
		GetComponent<AudioSource>().clip = Microphone.Start(selectedDevice, true, 10, maxFreq);
		while(!(Microphone.GetPosition(selectedDevice) > 0)) {}
		GetComponent<AudioSource>().Play();
	}
	
	public void StopMicrophone(){
		GetComponent<AudioSource>().Stop();
		Microphone.End(selectedDevice);
	}
	
	void Update () {
		GetComponent<AudioSource>().volume = sourceVolume / 100f;
		// With sensitivity 100 and sourceVolume 100, an average magnitude of 0.01 gives 0.01 * 100
		// * 10 = 10.
		loudness = GetAveragedVolume() * sensitivity * (sourceVolume / 10f);
		if(micControl == micActivation.HoldToSpeak){
			if(Microphone.IsRecording(selectedDevice) && !(Input.GetKey(KeyCode.T))){
				StopMicrophone();
			}
			if(Input.GetKeyDown(KeyCode.T)) {
				StartMicrophone();
			}
			if(Input.GetKeyUp(KeyCode.T)) {
				StopMicrophone();
			}
		}	
		if (micControl == micActivation.PushToSpeak && Input.GetKeyDown(KeyCode.T)){
			if(Microphone.IsRecording(selectedDevice)){
				StopMicrophone();
			}
			else if (!Microphone.IsRecording(selectedDevice)) {
				StartMicrophone();
			}
		}
		if (micControl == micActivation.ConstantSpeak && !Microphone.IsRecording(selectedDevice)){
			StartMicrophone();
		}
		if(Input.GetKeyDown(KeyCode.G)){
			micSelected = false;
		}
	}
	private void RamFlush(){
		// After ramFlushSpeed seconds of recording, the clip is dropped and a fresh buffer is
		// started.
		if (ramFlushTimer >= ramFlushSpeed && Microphone.IsRecording(selectedDevice)){
			StopMicrophone();
			StartMicrophone();
			ramFlushTimer = 0;
		}
	}
	
	 private float GetAveragedVolume() {
		float[] data = new float[amountSamples];
		float samples = 0f; 
		GetComponent<AudioSource>().GetOutputData(data, 0);
		foreach (float subsample in data) {
			samples += Mathf.Abs(subsample);
		}
		return samples/ amountSamples;
	}
}
