/*
 * Holds inspector-assigned sound clips and builds two separate tables of inline sound-effect tags
 * from them. SetupInlineSfxForFrontEnd returns plain string pairs: a Russian display label and a
 * parenthesized English tag, for a front end to list. SetupInlineSfx returns
 * AudioManager.SfxReplacement entries, each tying a lowercase keyword to the tag text and to a
 * clip or an array of clips. The two methods share no data; every front-end tag is its own string
 * literal, so editing one table never changes the other. The combined gasp array is only built
 * inside SetupInlineSfx.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clip fields are serialized, so they are set in the Unity inspector; nothing in this class
/// assigns them except the private gasp array. A field left empty in the inspector is passed to
/// AudioManager.SfxReplacement as null.
/// </summary>
public class InlineSfxV2 : Singleton<InlineSfxV2>
{
	[SerializeField]
	private AudioClip alert;

	[SerializeField]
	private AudioClip bombDrop;

	[SerializeField]
	private AudioClip catMeow;

	[SerializeField]
	private AudioClip clockTicking;

	[SerializeField]
	private AudioClip crowdExcited;

	/// <summary>
	/// Array fields such as this one are handed whole to AudioManager.SfxReplacement, so one
	/// keyword is backed by several clips. Which element plays is decided by AudioManager, not
	/// here, and an empty array is passed through unchanged.
	/// </summary>
	[SerializeField]
	private AudioClip[] crowdLaughing;

	[SerializeField]
	private AudioClip[] dogBark;

	[SerializeField]
	private AudioClip explosion;

	/// <summary>
	/// Besides its own "female gasp" keyword, this clip becomes element 0 of the gasp array built
	/// in SetupInlineSfx.
	/// </summary>
	[SerializeField]
	private AudioClip gaspFemale;

	/// <summary>
	/// Besides its own "male gasp" keyword, this clip becomes element 1 of the gasp array built in
	/// SetupInlineSfx.
	/// </summary>
	[SerializeField]
	private AudioClip gaspMale;

	[SerializeField]
	private AudioClip kiss;

	[SerializeField]
	private AudioClip peelOut;

	[SerializeField]
	private AudioClip recordScratch;

	[SerializeField]
	private AudioClip splat;

	[SerializeField]
	private AudioClip thunder;

	[SerializeField]
	private AudioClip tireScreech;

	[SerializeField]
	private AudioClip vomit;

	[SerializeField]
	private AudioClip zombie;

	/// <summary>
	/// Header only adds a "V2.0" heading above this field and the ones after it in the inspector;
	/// it has no effect at runtime.
	/// </summary>
	[Header("V2.0")]
	[SerializeField]
	private AudioClip airHorn;

	/// <summary>
	/// Backs the "car tires", "car tires screech" and "tires screech" keywords. It is distinct from
	/// tireScreech, which has only the single keyword "tire screech".
	/// </summary>
	[SerializeField]
	private AudioClip[] carBrakes;

	/// <summary>
	/// Mapped to the keyword "silence" with the tag "..." rather than a parenthesized name, unlike
	/// every other entry.
	/// </summary>
	[SerializeField]
	private AudioClip silence;

	[SerializeField]
	private AudioClip chainsaw;

	[SerializeField]
	private AudioClip crickets;

	[SerializeField]
	private AudioClip[] gunCocking;

	[SerializeField]
	private AudioClip musicDramaticReveal;

	[SerializeField]
	private AudioClip musicFogHorn;

	[SerializeField]
	private AudioClip musicMoreYouKnow;

	[SerializeField]
	private AudioClip danceMusic;

	[SerializeField]
	private AudioClip suspenseMusic;

	[SerializeField]
	private AudioClip jazzBass;

	[SerializeField]
	private AudioClip noisemaker;

	[SerializeField]
	private AudioClip[] punch;

	[SerializeField]
	private AudioClip rimshot;

	[SerializeField]
	private AudioClip bite;

	[SerializeField]
	private AudioClip bruh;

	[SerializeField]
	private AudioClip buzzer;

	[SerializeField]
	private AudioClip[] glassBreaking;

	[SerializeField]
	private AudioClip cartoonBong;

	[SerializeField]
	private AudioClip cartoonLaugh;

	[SerializeField]
	private AudioClip cartoonRun;

	[SerializeField]
	private AudioClip cartoonSlip;

	[SerializeField]
	private AudioClip cartoonFall;

	[SerializeField]
	private AudioClip cartoonSquirt;

	[SerializeField]
	private AudioClip cartoonWow;

	[SerializeField]
	private AudioClip cartoonYay;

	[SerializeField]
	private AudioClip cartoonYeeHaw;

	[SerializeField]
	private AudioClip drumRoll;

	[SerializeField]
	private AudioClip fartReverb;

	[SerializeField]
	private AudioClip fishGag;

	[SerializeField]
	private AudioClip finishHim;

	[SerializeField]
	private AudioClip voGameOver;

	[SerializeField]
	private AudioClip voReadyFight;

	[SerializeField]
	private AudioClip voYouLose;

	[SerializeField]
	private AudioClip[] machineGun;

	[SerializeField]
	private AudioClip phone;

	[SerializeField]
	private AudioClip[] gunRicochet;

	[SerializeField]
	private AudioClip sadTrombone;

	[SerializeField]
	private AudioClip slideWhistleUp;

	[SerializeField]
	private AudioClip slideWhistleDown;

	[SerializeField]
	private AudioClip yeet;

	/// <summary>
	/// Not serialized, so it never appears in the inspector. It stays null until SetupInlineSfx
	/// fills it with { gaspFemale, gaspMale }, and each call replaces it with a new array.
	/// </summary>
	private AudioClip[] gasp;

	/// <summary>
	/// Builds a new list on every call, with no caching, so the caller owns the result. Each
	/// element is a dictionary with exactly two keys, "display" (the label shown to the user) and
	/// "replacement" (the tag text). The list order is the order of the Add calls below, so
	/// reordering them reorders whatever the front end shows.
	/// </summary>
	public List<Dictionary<string, string>> SetupInlineSfxForFrontEnd()
	{
		// Starts empty and only grows through the Add calls below; nothing is removed or sorted
		// before it is returned.
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		// The first eighteen entries follow the clip fields declared before the "V2.0" header, in
		// the same order. From the air horn entry onward they follow the V2.0 fields, though not
		// strictly in declaration order.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Сигнал тревоги" },
			{ "replacement", "(Alert)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Сбрасывание бомбы" },
			{ "replacement", "(Bomb Dropping)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Кошачье мяуканье" },
			{ "replacement", "(Cat)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Часы" },
			{ "replacement", "(Clock)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Толпа гудит" },
			{ "replacement", "(Crowd Excited)" }
		});
		// Only one label is listed for the laughing crowd, even though SetupInlineSfx gives it two
		// keywords and backs it with an array of clips.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Толпа смеётся" },
			{ "replacement", "(Crowd Laughing)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Собачий лай" },
			{ "replacement", "(Dog)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Взрыв" },
			{ "replacement", "(Explosion)" }
		});
		// The gasp sounds are offered here as two separate female and male labels. The combined
		// "gasp" keyword in SetupInlineSfx has no label of its own in this list.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Вздох - Женский" },
			{ "replacement", "(Female Gasp)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Вздох - Мужской" },
			{ "replacement", "(Male Gasp)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Поцелуй" },
			{ "replacement", "(Kiss)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Машина резко уезжает" },
			{ "replacement", "(Peel Out)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Плёнку зажевало" },
			{ "replacement", "(Record)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Шлепок (альт.)" },
			{ "replacement", "(Splat)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Гром" },
			{ "replacement", "(Thunder)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Визг шин" },
			{ "replacement", "(Tire Screech)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Рвота" },
			{ "replacement", "(Vomit)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Зомби" },
			{ "replacement", "(Zombie)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Воздушный горн" },
			{ "replacement", "(Air Horn)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Звуки тишины" },
			{ "replacement", "(Silence)" }
		});
		// This tag is "(Tires Screech)", plural, which pairs with the carBrakes keyword "tires
		// screech". It is a different tag from "(Tire Screech)" a few entries above.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Визг автомобильных тормозов" },
			{ "replacement", "(Tires Screech)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Бензопила" },
			{ "replacement", "(Chainsaw)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Сверчки" },
			{ "replacement", "(Crickets)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Взвод пистолета" },
			{ "replacement", "(Gun Cocking)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - Драматическое раскрытие" },
			{ "replacement", "(Dramatic)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - Туманный горн" },
			{ "replacement", "(Foghorn Music)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - Танец" },
			{ "replacement", "(Dance Music)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - Напряжение" },
			{ "replacement", "(Suspense)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - Джазовый бас" },
			{ "replacement", "(Jazz Bass)" }
		});
		// Labels do not have to be Russian; this one keeps an English phrase after the Russian
		// prefix.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Музыка - The More You Know" },
			{ "replacement", "(More You Know)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Шумная вечеринка" },
			{ "replacement", "(Noisemaker)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Удар" },
			{ "replacement", "(Punch)" }
		});
		// The display value is used exactly as written, so it may hold any text at all, here an
		// onomatopoeia rather than a translated name.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "BA DUM TSS" },
			{ "replacement", "(Rim Shot)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Укус" },
			{ "replacement", "(Bite)" }
		});
		// Escaped quotes (\") become part of the label itself, so the front end shows the word
		// with quotation marks around it.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "\"Bruh\"" },
			{ "replacement", "(Bruh)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Неверный ответ" },
			{ "replacement", "(Buzzer)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Разбитое стекло" },
			{ "replacement", "(Glass Breaking)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшный \"Bong\"" },
			{ "replacement", "(Cartoon Bong)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшный смех" },
			{ "replacement", "(Cartoon Laugh)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшный бег" },
			{ "replacement", "(Cartoon Run)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшый незаметный побег" },
			{ "replacement", "(Cartoon Slip)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшное падение" },
			{ "replacement", "(Cartoon Fall)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшное уклонение" },
			{ "replacement", "(Cartoon Squirt)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшное \"Вау\"" },
			{ "replacement", "(Wow)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшное \"Воу\"" },
			{ "replacement", "(Yay)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Мультяшный ковбой" },
			{ "replacement", "(YeeHaw)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Барабанная дробь" },
			{ "replacement", "(Drum Roll)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Пердёж с реверберацией" },
			{ "replacement", "(Fart Reverb)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Рыбья рвота" },
			{ "replacement", "(Fish Gag)" }
		});
		// Several labels share the "Игра - " prefix, so they group together visually. Any sorting
		// is left to the front end, because this method never sorts.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Игра - \"Finish Him\"" },
			{ "replacement", "(Finish Him)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Игра - \"Game Over\"" },
			{ "replacement", "(Game Over)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Игра - \"Ready Fight\"" },
			{ "replacement", "(Ready Fight)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Игра - \"You Lose\"" },
			{ "replacement", "(You Lose)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Пулемёт" },
			{ "replacement", "(Machine Gun)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Звонок телефона" },
			{ "replacement", "(Phone)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Рикошет пистолета" },
			{ "replacement", "(Ricochet)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Грустный тромбон" },
			{ "replacement", "(Sad Trombone)" }
		});
		// Here the Yeet entry comes before the two slide-whistle entries, while SetupInlineSfx
		// lists yeet after the whistles. The orders of the two tables are independent.
		list.Add(new Dictionary<string, string>
		{
			{ "display", "\"Е-ей\"" },
			{ "replacement", "(Yeet)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Скользящий свисток вверх" },
			{ "replacement", "(Whistle Up)" }
		});
		list.Add(new Dictionary<string, string>
		{
			{ "display", "Скользящий свисток вниз" },
			{ "replacement", "(Whistle Down)" }
		});
		// The same strings are rebuilt on each call, so two calls return equal but separate lists
		// and dictionaries.
		return list;
	}

	/// <summary>
	/// Returns a new list of AudioManager.SfxReplacement entries, built from the clip references as
	/// they are at the moment of the call. Keywords are lowercase, and many aliases share one tag
	/// and one clip. For example, "dog", "dog bark", "dog barking", "bark" and "barking" all yield
	/// "(Dog Barking)" with the dogBark array. The constructor is called with single clips and with
	/// clip arrays alike, so the clip argument's shape varies from entry to entry.
	/// </summary>
	public List<AudioManager.SfxReplacement> SetupInlineSfx()
	{
		// This must run before the list below is built, because the "gasp" entry reads the gasp
		// field while the list initializer runs. On a first call gasp is null before this line, so
		// building the list first would hand AudioManager a null array. Because a new array is
		// made each time, lists returned by earlier calls keep the array they were built with.
		gasp = new AudioClip[2] { gaspFemale, gaspMale };
		// Some keywords overlap, such as "record" and "record scratch", "jazz" and "jazz bass", or
		// "suspense" and "suspense music". Which of them wins when matching text is decided by
		// AudioManager, not by the order here. The tag "(Gasp)" is shared by three entries:
		// "female gasp" with gaspFemale, "male gasp" with gaspMale, and "gasp" with the two-clip
		// gasp array.
		return new List<AudioManager.SfxReplacement>
		{
			new AudioManager.SfxReplacement("air horn", "(Air Horn)", airHorn),
			new AudioManager.SfxReplacement("airhorn", "(Air Horn)", airHorn),
			new AudioManager.SfxReplacement("alert", "(Alert)", alert),
			new AudioManager.SfxReplacement("bomb drop", "(Bomb Dropping)", bombDrop),
			new AudioManager.SfxReplacement("bomb dropping", "(Bomb Dropping)", bombDrop),
			new AudioManager.SfxReplacement("cat", "(Cat Meow)", catMeow),
			new AudioManager.SfxReplacement("meow", "(Cat Meows)", catMeow),
			new AudioManager.SfxReplacement("cat meows", "(Cat Meows)", catMeow),
			new AudioManager.SfxReplacement("clock", "(Clock Ticking)", clockTicking),
			new AudioManager.SfxReplacement("clock ticking", "(Clock Ticking)", clockTicking),
			new AudioManager.SfxReplacement("crowd laughs", "(Crowd Laughing)", crowdLaughing),
			new AudioManager.SfxReplacement("crowd laughing", "(Crowd Laughing)", crowdLaughing),
			new AudioManager.SfxReplacement("crowd excited", "(Crowd Excited)", crowdExcited),
			new AudioManager.SfxReplacement("dog", "(Dog Barking)", dogBark),
			new AudioManager.SfxReplacement("dog bark", "(Dog Barking)", dogBark),
			new AudioManager.SfxReplacement("dog barking", "(Dog Barking)", dogBark),
			new AudioManager.SfxReplacement("bark", "(Dog Barking)", dogBark),
			new AudioManager.SfxReplacement("barking", "(Dog Barking)", dogBark),
			new AudioManager.SfxReplacement("explosion", "(Explosion)", explosion),
			new AudioManager.SfxReplacement("female gasp", "(Gasp)", gaspFemale),
			new AudioManager.SfxReplacement("male gasp", "(Gasp)", gaspMale),
			new AudioManager.SfxReplacement("gasp", "(Gasp)", gasp),
			new AudioManager.SfxReplacement("kiss", "(Kiss)", kiss),
			new AudioManager.SfxReplacement("peel out", "(Car Peels Out)", peelOut),
			new AudioManager.SfxReplacement("car peels out", "(Car Peels Out)", peelOut),
			new AudioManager.SfxReplacement("record scratch", "(Record Scratch)", recordScratch),
			new AudioManager.SfxReplacement("record", "(Record Scratch)", recordScratch),
			new AudioManager.SfxReplacement("splat", "(Splat)", splat),
			new AudioManager.SfxReplacement("thunder", "(Thunder)", thunder),
			new AudioManager.SfxReplacement("tire screech", "(Tire Screech)", tireScreech),
			new AudioManager.SfxReplacement("vomit", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("vomits", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("vomiting", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("barf", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("barfs", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("barfing", "(Vomiting)", vomit),
			new AudioManager.SfxReplacement("zombie", "(Zombie Groans)", zombie),
			new AudioManager.SfxReplacement("zombie groans", "(Zombie Groans)", zombie),
			new AudioManager.SfxReplacement("car tires", "(Car Tires Screech)", carBrakes),
			new AudioManager.SfxReplacement("car tires screech", "(Car Tires Screech)", carBrakes),
			new AudioManager.SfxReplacement("tires screech", "(Car Tires Screech)", carBrakes),
			new AudioManager.SfxReplacement("silence", "...", silence),
			new AudioManager.SfxReplacement("chainsaw", "(Chainsaw)", chainsaw),
			new AudioManager.SfxReplacement("crickets", "(Crickets)", crickets),
			new AudioManager.SfxReplacement("gun cocking", "(Gun Cocking)", gunCocking),
			new AudioManager.SfxReplacement("dramatic", "(Dramatic Reveal Music)", musicDramaticReveal),
			new AudioManager.SfxReplacement("foghorn music", "(Foghorn Music)", musicFogHorn),
			new AudioManager.SfxReplacement("more you know", "(More You Know Music)", musicMoreYouKnow),
			new AudioManager.SfxReplacement("dance music", "(Dance Music)", danceMusic),
			new AudioManager.SfxReplacement("suspense", "(Suspenseful Music)", suspenseMusic),
			new AudioManager.SfxReplacement("suspense music", "(Suspenseful Music)", suspenseMusic),
			new AudioManager.SfxReplacement("jazz bass", "(Jazz Bass)", jazzBass),
			new AudioManager.SfxReplacement("jazz", "(Jazz Bass)", jazzBass),
			new AudioManager.SfxReplacement("noisemaker", "(Party Noisemaker)", noisemaker),
			new AudioManager.SfxReplacement("punch", "(Punch)", punch),
			new AudioManager.SfxReplacement("rimshot", "(Rim Shot)", rimshot),
			new AudioManager.SfxReplacement("rim shot", "(Rim Shot)", rimshot),
			new AudioManager.SfxReplacement("buzzer", "(Buzzer)", buzzer),
			new AudioManager.SfxReplacement("bite", "(Bite)", bite),
			new AudioManager.SfxReplacement("bruh", "(Bruh)", bruh),
			new AudioManager.SfxReplacement("glass breaking", "(Glass Breaking)", glassBreaking),
			new AudioManager.SfxReplacement("cartoon bong", "(Cartoon Bong)", cartoonBong),
			new AudioManager.SfxReplacement("cartoon laugh", "(Cartoon Laugh)", cartoonLaugh),
			new AudioManager.SfxReplacement("cartoon run", "(Cartoon Run)", cartoonRun),
			new AudioManager.SfxReplacement("cartoon slip", "(Cartoon Slip)", cartoonSlip),
			new AudioManager.SfxReplacement("cartoon fall", "(Cartoon Fall)", cartoonFall),
			new AudioManager.SfxReplacement("cartoon squirt", "(Cartoon Squirt)", cartoonSquirt),
			new AudioManager.SfxReplacement("wow", "(Wow)", cartoonWow),
			new AudioManager.SfxReplacement("yay", "(Yay)", cartoonYay),
			new AudioManager.SfxReplacement("yeehaw", "(YeeHaw)", cartoonYeeHaw),
			new AudioManager.SfxReplacement("drum roll", "(Drum Roll)", drumRoll),
			new AudioManager.SfxReplacement("fart reverb", "(Reverberating Fart)", fartReverb),
			new AudioManager.SfxReplacement("fish gag", "(Fish Gagging)", fishGag),
			new AudioManager.SfxReplacement("finish him", "(Finish Him)", finishHim),
			new AudioManager.SfxReplacement("game over", "(Game Over)", voGameOver),
			new AudioManager.SfxReplacement("ready fight", "(Ready, Fight)", voReadyFight),
			new AudioManager.SfxReplacement("you lose", "(You Lose)", voYouLose),
			new AudioManager.SfxReplacement("machine gun", "(Machine Gun)", machineGun),
			new AudioManager.SfxReplacement("phone", "(Phone Ringing)", phone),
			new AudioManager.SfxReplacement("ricochet", "(Ricochet)", gunRicochet),
			new AudioManager.SfxReplacement("gun ricochet", "(Ricochet)", gunRicochet),
			new AudioManager.SfxReplacement("sad trombone", "(Sad Trombone)", sadTrombone),
			new AudioManager.SfxReplacement("yeet", "(Yeet)", yeet),
			new AudioManager.SfxReplacement("whistle up", "(Slide Whistle Up)", slideWhistleUp),
			new AudioManager.SfxReplacement("whistle down", "(Slide Whistle Down)", slideWhistleDown)
		};
	}
}
