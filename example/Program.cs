// Does the engine's part for the game's scripts: lays out one scene as the editor would, starts it on the
// engine stand-in (stubs/UnityEngine.cs) and runs typed commands: wait S, click NAME [DX DY], send NAME METHOD [ARG], show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Go fills this list and each Scene call replaces it. The bird prefab is made with new
	/// GameObject instead of Go, which keeps it out of this list and so out of Engine.objects.
	/// </summary>
	static List<GameObject> scene;

	public static void Main() {
		// Load runs Awake and OnEnable on every active object before the first command. Start
		// waits for the first Engine.Frame, so a send before any wait or click finds the scripts
		// unstarted.
		Engine.Load(Scene());
		for (string line; (line = Console.ReadLine()) != null;) {
			Console.WriteLine("> " + line);
			Run(line);
		}
	}

	public static List<GameObject> Scene() {
		scene = new List<GameObject>();
		var pc = Go("PeliController").AddComponent<PeliController>();
		pc.tutorial = tut.odotaLintu;
		pc.prestigeKerrat = 3;
		// Ten badges, merkki0 to merkki9. With prestigeKerrat 3 the tests expect merkki3 on the
		// own badge and merkki4 on the next, and HaePrestigeMerkki clamps any higher number to
		// merkki9.
		pc.prestigeMerkit = S("merkki", 10);
		pc.kultareunaPaneeli = Go("KultareunaPaneeli");
		pc.kultareunaPaneeli.SetActive(false);
		var cam = Go("Main Camera", null, 0, 0, -10);

		// The bird prefab stays out of the scene; LintuControl makes copies of it.
		var lintuObj = new GameObject("Lintu");
		var lintu = lintuObj.AddComponent<Lintu>();
		lintu.tr = lintuObj.transform;
		lintu.sr = lintuObj.AddComponent<SpriteRenderer>();
		lintu.srAnim = lintuObj.AddComponent<SpriteAnimaatio>();
		lintu.srAnim.sr = lintu.sr;
		lintu.srAnim.spritet = new Sprite[2];
		lintu.srAnim.kaynnistaAlussa = true;
		lintu.bc = lintuObj.AddComponent<BoxCollider2D>();
		lintu.spritet = new Sprite[3];
		lintu.nopeus = new Vector2(2, 0.3f);
		lintu.amplitudi = 0.4f;
		lintuObj.AddComponent<LintuOnMouse>().lintu = lintu;
		var lc = Go("LintuControl").AddComponent<LintuControl>();
		lc.pc = pc;
		lc.lintuObj = lintuObj;
		// The tests cut this array with Take or Skip to set how many birds can land and at which
		// points.
		lc.pysahdysPisteet = new[] { new Vector3(-2, -3, 0), new Vector3(1.5f, -2.6f, 0), new Vector3(5.58f, -1, 0) };
		// These give sprites varpunen0 to varpunen2 and kultasiipi0 to kultasiipi2. The second
		// alias has weight tn 0.05 and the first keeps its default.
		lc.lintuAliakset = new[] { new LintuAlias { spritet = S("varpunen", 3) }, new LintuAlias { spritet = S("kultasiipi", 3), tn = 0.05f } };

		var mars = Go("MarsPoly");
		mars.AddComponent<MarsPoly>().mainTr = mars.transform;
		var kyltti = Go("MotelliKyltti", null, 4, 1);
		kyltti.AddComponent<MotelliKylttiAnim>().sr = Sr(kyltti, "motelli");
		foreach (var yla in new[] { true, false }) {
			// The top bar starts at y 6.2 and the bottom bar at -6.2; after AloitaLiike the tests
			// expect them at 3.2 and -3.2.
			var g = Go(yla ? "MustaPalkkiYla" : "MustaPalkkiAla", null, 0, yla ? 6.2f : -6.2f);
			Sr(g, "musta");
			var palkki = g.AddComponent<MustaPalkki>();
			palkki.tr = g.transform;
			palkki.ylaPalkki = yla;
		}

		var matka = Go("MatkaKeskipisteeseen");
		var mk = matka.AddComponent<MatkaKeskipisteeseenToiminta>();
		mk.musiikki = matka.AddComponent<AudioSource>();
		// Karry sits at a local position under MatkaKeskipisteeseen, and Liike moves it 6 to the
		// right over 6 seconds. Malli rides on it as a child, 1 unit up.
		var karry = Go("Karry", matka, -6, 2);
		mk.karryTr = karry.transform;
		mk.karryL = Liike(karry, 6, 0, 6);
		var malli = Go("Malli", karry, 0, 1);
		mk.malli = malli.AddComponent<Ihminen>();
		mk.malli.puheTeksti = malli.AddComponent<TextMesh>();
		mk.taustaL = Liike(Go("Tausta", matka), -2, 0, 6);
		mk.elukatMainObj = Go("Elukat", matka);
		foreach (var nimi in new[] { "Lehma", "Kana" }) {
			var g = Go(nimi, mk.elukatMainObj);
			var anim = g.AddComponent<SpriteAnimaatio>();
			anim.sr = Sr(g, nimi + "0");
			anim.spritet = S(nimi, 2);
		}
		// Black covers over the shot, moved with the camera.
		mk.fadeObj = new[] { Go("Fade0", cam), Go("Fade1", cam) };
		foreach (var fade in mk.fadeObj) {
			Sr(fade, "musta");
			Liike(fade, 0, 12, 1);
		}

		var kortti = Go("MyytavaWorker", null, 0, -4);
		var kultareuna = Go("Kultareuna_Myytava", kortti);
		kortti.AddComponent<MyytavaWorkerObjekti>().kultareuna = kultareuna;
		// The collider and OnMouseScroll sit on the border child, so a click must name
		// Kultareuna_Myytava, not the card.
		Sr(kultareuna, "kultareuna");
		kultareuna.AddComponent<BoxCollider2D>();
		kultareuna.AddComponent<OnMouseScroll>();

		var oma = Go("OmaMerkki").AddComponent<UDMerkki>();
		oma.asetettavanTyyppi = AsetettavanTyypit.asetaOmaPrestige;
		oma.mainSr = oma.gameObject.AddComponent<SpriteRenderer>();
		oma.nroTeksti = Go("MerkkiNumero", oma.gameObject).AddComponent<TextMesh>();
		var seuraava = Go("SeuraavaMerkki").AddComponent<UDMerkki>();
		seuraava.asetettavanTyyppi = AsetettavanTyypit.asetaSeuraavaPrestige;
		seuraava.kaytetaanImagea = true;
		seuraava.mainImage = seuraava.gameObject.AddComponent<Image>();

		var vaate = Go("VaateGridElement");
		var element = vaate.AddComponent<VaateGridElement>();
		// Because it is added as a Transform, the RectTransform replaces the one the GameObject
		// constructor made, so it is also vaate.transform.
		element.tr = vaate.AddComponent<RectTransform>();
		element.kuva = vaate.AddComponent<Image>();
		element.nappi = vaate.AddComponent<Button>();
		element.gridMerkki = Go("GridMerkki", vaate).AddComponent<Image>();
		return scene;
	}

	public static void Run(string line) {
		// Empty entries are dropped, so a blank line gives an empty array and FirstOrDefault gives
		// null.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.FirstOrDefault()) {
				case null: break;
				// Rounds the seconds to whole frames at 60 per second: wait 1.5 runs 90 frames,
				// wait 0.1 runs 6, and less than half a frame runs none.
				case "wait": for (int n = (int)Math.Round(F(a[1]) / Engine.step); n > 0; n--) Engine.Frame(); break;
				// The drag applies only when both DX and DY are given; a single extra number is
				// ignored.
				case "click": Click(Find(a[1]), a.Length > 3 ? new Vector3(F(a[2]), F(a[3]), 0) : new Vector3()); break;
				case "send": Find(a[1]).SendMessage(a[2], a.Length > 3 ? Arg(a[3]) : null); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + a[0]); break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
		}
	}

	// Press, hold for a few frames while the mouse is dragged, release; only an enabled collider takes it.
	static void Click(GameObject g, Vector3 drag) {
		var bc = g.GetComponent<BoxCollider2D>();
		if (bc == null || !bc.enabled) throw new ArgumentException(g.name + " takes no click now");
		// A fixed screen point. With drag (0, 40) the mouse goes to y 308, then 316, and on to 340
		// over the five frames.
		var alku = new Vector3(400, 300, 0);
		Input.mousePosition = alku;
		Input.mouseButton = true;
		// Sent before any frame, so a check coroutine started here takes the unmoved position as
		// its start.
		Engine.Message(g, "OnMouseDown");
		for (int i = 1; i <= 5; i++) {
			Input.mousePosition = alku + drag * (i / 5f);
			Engine.Frame();
		}
		// The button goes up before OnMouseUp, and the frame after that lets a coroutine waiting
		// on GetMouseButton end.
		Input.mouseButton = false;
		Engine.Message(g, "OnMouseUp");
		Engine.Frame();
	}

	static void Show() {
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy)) {
			var s = $"{g.name} at {g.transform.position} scale {g.transform.localScale}";
			var r = g.GetComponent<SpriteRenderer>();
			if (r != null) s += Kuva(r.sprite, r.color, r.enabled);
			var i = g.GetComponent<Image>();
			if (i != null) s += Kuva(i.sprite, i.color, i.enabled);
			var t = g.GetComponent<TextMesh>();
			if (t != null) s += $" text \"{t.text?.Replace("\n", "\\n")}\"";
			if (g.GetComponent<AudioSource>()?.isPlaying == true) s += " music plays";
			Console.WriteLine(s);
		}
	}

	static string Kuva(Sprite sprite, Color c, bool enabled) {
		// Invariant formatting prints alpha with a decimal point in any culture; a missing sprite
		// prints as -.
		return FormattableString.Invariant($" sprite {sprite?.name ?? "-"} alpha {c.a}") + (enabled ? "" : " hidden");
	}

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		scene.Add(g);
		return g;
	}

	static GameObject Find(string name) {
		return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
	}

	static SpriteRenderer Sr(GameObject g, string sprite) {
		var r = g.AddComponent<SpriteRenderer>();
		r.sprite = S(sprite);
		return r;
	}

	static Liikuttaja Liike(GameObject g, float x, float y, float kesto) {
		var q = g.AddComponent<Liikuttaja>();
		q.tr = g.transform;
		q.liikkuminen = new Vector2(x, y);
		q.kesto = kesto;
		return q;
	}

	static Sprite S(string name) => new Sprite { name = name };
	static Sprite[] S(string name, int n) => Enumerable.Range(0, n).Select(i => S(name + i)).ToArray();
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// A number goes as int or float, any other word as a sprite of that name.
	static object Arg(string s) {
		// An int is tried first, so 5 arrives as int 5 and 0.5 as float 0.5; a word such as paita
		// becomes a sprite named paita.
		if (int.TryParse(s, out var i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
		return S(s);
	}
}
