using UnityEngine;

public static class LanguageManager {
	// One row a language, in the order of CurrentLanguageIndex; one text a StringKeys value, in its order.
	private static readonly string[][] strings = {
		new string[] { "Quit", "Too bad!", "You didn't reach the target score.", "Well done!", "On to the next step.", "Cheers!", "Your beer is brewed." },
		new string[] { "Avsluta", "Tyvärr!", "Du nådde inte målpoängen.", "Bra jobbat!", "Vidare till nästa steg.", "Skål!", "Ditt öl är bryggt." }
	};

	public static int CurrentLanguageIndex {
		get {
			return Application.systemLanguage == SystemLanguage.Swedish ? 1 : 0;
		}
	}

	public static string GetString(StringKeys key) {
		return strings[CurrentLanguageIndex][(int)key];
	}
}
