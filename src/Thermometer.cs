using UnityEngine;

using System.Collections.Generic;

public class Thermometer : MonoBehaviour {
	public float targetTemperature;
	
	// rumstemperaturen
	public float ambientTemperature;
	
	public float killTemperature;
	public float killDelay;
	
	// höjning av temp när spelaren trycker in rattet 100%
	public float heatingFactor;
	
	// minskning av temp (röör mot ambienttemp) 100%
	public float coolingFactor;
		
	[SerializeField]
	public Texture[] thermometerLabels;
	
	private OTSprite thermometerLabel;
	private OTScale9Sprite thermometerTexture;
	
	private LabelKey oldLabel;
	private LabelKey oldBlinkLabel;
	
	// +-perfectRange antal grader från target ger "perfect"
	public float perfectRange;
	
	// +- okRange antal grader utöver perfectRange ger "ok"
	// översteiget "ok" och utöver "tooHotRange" ger "tooHotBlink" (med död)
	public float okRange;
	
	// gränsen till varningsskylten tooHotBlink (+-target +- perfectRange +- okRange +- tooHotRange > dödgräns)
	public float tooHotRange;
	
	private Dictionary<LabelKey, Texture> thermometerLabelDictionary = new Dictionary<LabelKey, Texture>();
	
	public bool YeastDead {
		get;
		private set;
	}
	
	private float OverHeatStart { get; set; }
	
	public float Temperature { get; private set; }
	
	/// <summary>
	/// Gives 0 at ambient and 1 at kill. E.g. ambient 20, kill 80, temp 50 gives 0.5.
	/// ambientTemperature and killTemperature must differ.
	/// </summary>
	public float TemperatureScale {
		get {
			// värdet blir 0.0/1.0 när temp = ambient/kill
			return (Temperature - ambientTemperature) / (killTemperature - ambientTemperature);
		}
	}
	
	/// <summary>
	/// Checked from hottest down. E.g. target 65, perfect 2, ok 3, tooHot 5: above 75 blinks, above
	/// 70 is too hot, below 60 is too cold, 63 to 67 exclusive is perfect, the rest is ok.
	/// </summary>
	private LabelKey CurrentLabel {
		get {
			// x grader från toppläge -> blinkande etikett (temporärt dödsläge)
			if (Temperature > targetTemperature + perfectRange + okRange + tooHotRange) {
				return LabelKey.TooHotBlink;
			}
			
			// x grader från toppläge
			if (Temperature > targetTemperature + perfectRange + okRange) {
				return LabelKey.TooHot;
			}
			
			if (Temperature < targetTemperature - perfectRange - okRange) {
				return LabelKey.TooCold;
			}

			// x grader från mittlinjen
			if (Mathf.Abs(Temperature - targetTemperature) < perfectRange) {
				return LabelKey.Perfect;
			}
			
			return LabelKey.Ok;
		}
	}
	
	void Start () {
		thermometerTexture = GameObject.Find("/GameLogic/Thermometer/Thermometer9Patch").GetComponent<OTScale9Sprite>();
		thermometerLabel = GameObject.Find("/GameLogic/Thermometer/ThermometerLabel").GetComponent<OTSprite>();
		
		// Shows the same texture InitThermometer maps to TooCold.
		thermometerLabel.image = thermometerLabels[0];
		
		// borde vara true i inspektorn, men sätter här
		thermometerTexture.dirtyChecks = true;
	}
	

	private enum LabelKey {
		TooCold,
		Ok,
		Perfect,
		TooHot,
		TooHotBlink
	}
	
	/// <summary>
	/// The array order must match LabelKey, so 5 textures are needed. A second call throws on the
	/// duplicate keys.
	/// </summary>
	public void InitThermometer() {
		thermometerLabelDictionary.Add(LabelKey.TooCold, thermometerLabels[0]);
		thermometerLabelDictionary.Add(LabelKey.Ok, thermometerLabels[1]);
		thermometerLabelDictionary.Add(LabelKey.Perfect, thermometerLabels[2]);
		thermometerLabelDictionary.Add(LabelKey.TooHot, thermometerLabels[3]);
		thermometerLabelDictionary.Add(LabelKey.TooHotBlink, thermometerLabels[4]);

	}
	
	public void ResetThermometer() {
		YeastDead = false;
		Temperature = ambientTemperature;
		oldLabel = LabelKey.TooCold;
		// Set differently from TooHotBlink so that entering the blink band always triggers a swap.
		oldBlinkLabel = LabelKey.TooHot;
		thermometerLabel.image = thermometerLabelDictionary[oldLabel];
	}
	
	public void UpdateThermometer(float deltaHeat) {
		// Heating follows slider movement. Cooling is proportional to the excess over ambient,
		// e.g. 10 degrees above, factor 0.5 and dt 0.02 drop it by 0.1.
		Temperature += deltaHeat * heatingFactor * Time.deltaTime;
		Temperature -= (Temperature - ambientTemperature) * coolingFactor * Time.deltaTime;
		Temperature = Mathf.Min(Temperature, killTemperature);
		
		// The bar height runs from 100 at ambient to 370 at kill.
		thermometerTexture.size = new Vector2(thermometerTexture.size.x, Mathf.Lerp(100.0f, 370.0f, TemperatureScale));
		thermometerTexture.Rebuild();
		thermometerTexture.ForceUpdate();
		
		// byt etikett till rätt bild
		if (CurrentLabel != oldLabel) {
			thermometerLabel.image = thermometerLabelDictionary[CurrentLabel];
			oldLabel = CurrentLabel;

			// flytta övergångstiden som referens för blinken
			if (CurrentLabel == LabelKey.TooHotBlink) {
				oldBlinkLabel = LabelKey.TooHotBlink;
				OverHeatStart = Time.time;
			}
		}

		// blink logic
		if (CurrentLabel == LabelKey.TooHotBlink) {
			Blink();
		}
	}
	
	private void Blink() {
		// växla mellan etiketterna
		LabelKey newLabel = (Time.time - OverHeatStart) % 1.0f > 0.5f ? LabelKey.TooHotBlink : LabelKey.TooHot;
		
		if (oldBlinkLabel != newLabel) {
			thermometerLabel.image = thermometerLabelDictionary[newLabel];
			oldBlinkLabel = newLabel;
		}
		
		// mät varningstiden och döda om över angivet värde
		if (Time.time - OverHeatStart > killDelay) {
			YeastDead = true;
		}
	}
}
