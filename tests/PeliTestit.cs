/*
 * xUnit tests that build the example scene afresh in the constructor for each test, drive it with
 * Program.Run commands or bare Engine.Frame calls, and then check the scripts' fields, sprites,
 * texts and positions. The engine's state is static, so the assembly attribute stops the tests
 * from running in parallel. Engine.Load in the constructor clears the objects, coroutines, invokes
 * and frame count that the previous test left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene and drives it with the example's commands.
public class PeliTestit {
	readonly PeliController pc;
	readonly LintuControl lc;

	public PeliTestit() {
		Engine.Load(Program.Scene());
		pc = C<PeliController>("PeliController");
		lc = C<LintuControl>("LintuControl");
	}

	static T C<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static void Run(params string[] komennot) { foreach (var k in komennot) Program.Run(k); }
	/// <summary>
	/// Lists the birds in the scene; the prefab never joins Engine.objects, so only copies count.
	/// </summary>
	static Lintu[] Linnut() => Engine.objects.Select(g => g.GetComponent<Lintu>()).Where(l => l != null).ToArray();

	[Fact]
	public void LintuLaskeutuuVapaallePisteelleJaMaksaaPainettaessa() {
		lc.pysahdysPisteet = lc.pysahdysPisteet.Take(2).ToArray();
		lc.lintuAliakset = lc.lintuAliakset.Take(1).ToArray();
		// Two birds, one alias and two stop points: by 6.2 seconds both birds have landed, each on
		// its own point.
		Run("send LintuControl LahetaLintu", "send LintuControl LahetaLintu", "wait 6.2");
		var linnut = Linnut();
		Assert.NotEqual(linnut[0].HaeKohdePiste(), linnut[1].HaeKohdePiste());
		var lintu = C<Lintu>("Lintu0");
		Assert.Equal(LintuTilat.laskeutunut, lintu.tila);
		Assert.True((lintu.tr.position - lintu.HaeKohdePiste()).magnitude < 0.05f);
		// A landed bird shows varpunen2, the third sprite of the only alias left.
		Assert.Equal("varpunen2", lintu.sr.sprite.name);
		Run("click Lintu0");
		// The bird pays lintuPalkkio, 10 by default, in coins and no VC.
		Assert.Equal(10, pc.kolikot);
		Assert.Equal(0, pc.vc);
		Run("wait 6");
		Assert.DoesNotContain(lintu.gameObject, Engine.objects);
	}

	[Fact]
	public void HarvinainenLintuMaksaaVC() {
		lc.pysahdysPisteet = lc.pysahdysPisteet.Take(1).ToArray();
		// Only the second alias is left, so the bird pays one VC instead of coins.
		lc.lintuAliakset = lc.lintuAliakset.Skip(1).ToArray();
		Run("send LintuControl LahetaLintu", "wait 7", "click Lintu0");
		Assert.Equal(1, pc.vc);
		Assert.Equal(0, pc.kolikot);
	}

	[Fact]
	public void PainonNollaAliastaEiArvota() {
		lc.lintuAliakset[1].tn = 0;
		// With weight 0, the second alias is never drawn in 200 tries.
		for (int i = 0; i < 200; i++) Assert.Same(lc.lintuAliakset[0], lc.ArvoLintuAlias());
	}

	[Fact]
	public void OhilentavaLintuEiLaskeudu() {
		// Only the stop point at x 5.58 is left; the bird flies on without landing and is gone
		// within 3.5 seconds.
		lc.pysahdysPisteet = lc.pysahdysPisteet.Skip(2).ToArray();
		Run("send LintuControl LahetaLintu", "wait 1");
		var lintu = Linnut().Single();
		Run("wait 2.5");
		Assert.Empty(Linnut());
		Assert.Equal(LintuTilat.eiKaytossa, lintu.tila);
	}

	[Fact]
	public void TaysillaPisteillaLahetysOhitetaan() {
		var loki = new StringWriter();
		Console.SetOut(loki);
		// Three stop points take three birds. The fourth send logs its refusal through Debug.Log,
		// which writes to Console and so into loki.
		for (int i = 0; i < 4; i++) Run("send LintuControl LahetaLintu");
		Assert.Equal(3, Linnut().Length);
		Assert.Contains("Liikaa lintuja, ei laheteta nykyista!", loki.ToString());
	}

	[Fact]
	public void EiLintujaEnnenLintuvaihetta() {
		pc.tutorial = tut.alku;
		// No bird comes in 1000 seconds of game time under tut.alku; after the switch to
		// odotaLintu, one must come within another 1000.
		for (int s = 0; s < 1000; s++) {
			Run("wait 1");
			Assert.Empty(Linnut());
		}
		pc.tutorial = tut.odotaLintu;
		for (int s = 0; s < 1000 && Linnut().Length == 0; s++) Run("wait 1");
		Assert.NotEmpty(Linnut());
	}

	[Fact]
	public void LaskeutunutLintuLahteeItse120sJalkeen() {
		pc.tutorial = tut.alku;
		lc.pysahdysPisteet = lc.pysahdysPisteet.Take(1).ToArray();
		// tut.alku keeps other birds away. The sent bird is still landed at 124 seconds, is gone
		// by 132 and pays nothing.
		Run("send LintuControl LahetaLintu", "wait 124");
		Assert.Equal(LintuTilat.laskeutunut, Linnut().Single().tila);
		Run("wait 8");
		Assert.Empty(Linnut());
		Assert.Equal(0, pc.kolikot + pc.vc);
	}

	[Fact]
	public void MatkaKeskipisteeseen() {
		var mk = C<MatkaKeskipisteeseenToiminta>("MatkaKeskipisteeseen");
		var puhe = mk.malli.puheTeksti;
		Run("send MatkaKeskipisteeseen Toiminta", "wait 1.5");
		Assert.Equal(12, mk.fadeObj[0].transform.localPosition.y, 3);
		var nahdyt = new HashSet<string>();
		foreach (var anim in mk.elukatMainObj.GetComponentsInChildren<SpriteAnimaatio>())
			for (int i = 0; i < 30; i++, Engine.Frame()) nahdyt.Add(anim.sr.sprite.name);
		Assert.Equal(4, nahdyt.Count);
		Run("wait 2");
		Assert.Equal("It's going down!", puhe.text);
		Assert.True(mk.musiikki.isPlaying);
		Run("wait 8");
		Assert.Equal("Is this\nthe real life?", puhe.text);
		Assert.Equal(-20, GameObject.Find("Main Camera").transform.position.x, 3);
		Run("wait 12");
		// Compared exactly, because the == of this Vector3 has no tolerance.
		Assert.Equal(new Vector3(-20.233f, 2.902f - 4.78f, -0.69f), mk.karryTr.localPosition);
		Assert.All(mk.fadeObj, f => Assert.Equal(0, f.transform.localPosition.y, 3));
		Assert.Equal("", puhe.text);
	}

	[Fact]
	public void MustatPalkitLiukuvatSisaan() {
		Run("send MustaPalkkiYla AloitaLiike", "send MustaPalkkiAla AloitaLiike", "wait 1.4");
		// At 1.4 seconds the top bar has not moved yet; by 2.6 it has come 3 down.
		Assert.Equal(6.2f, GameObject.Find("MustaPalkkiYla").transform.localPosition.y, 3);
		Run("wait 1.2");
		Assert.Equal(3.2f, GameObject.Find("MustaPalkkiYla").transform.localPosition.y, 3);
		Assert.Equal(-3.2f, GameObject.Find("MustaPalkkiAla").transform.localPosition.y, 3);
	}

	[Fact]
	public void MarsTaustaRullaaJaPalaaAlkuun() {
		Run("wait 18", "send MarsPoly AloitaLiike", "wait 1");
		var p = GameObject.Find("MarsPoly").transform.position;
		Assert.Equal(new Vector3(19 * 0.4f - 7.456f, 2.1f, 3.84f), p);
	}

	[Fact]
	public void MotelliKylttiValkkyy() {
		var sr = C<SpriteRenderer>("MotelliKyltti");
		var alfat = new HashSet<float>();
		bool sammui = false;
		// Runs 31 seconds of frames: alpha only ever takes 0.91 and 1, and the renderer turns off
		// at least once.
		for (int i = 0; i < 31 * 60; i++, Engine.Frame()) {
			alfat.Add(sr.color.a);
			sammui |= !sr.enabled;
		}
		Assert.Equal(new HashSet<float> { 0.91f, 1 }, alfat);
		Assert.True(sammui);
	}

	[Fact]
	public void KultareunaAukeaaPainalluksestaEiVedosta() {
		// A 40-pixel drag passes the 10-pixel limit, so the panel stays shut; a still click opens
		// it.
		Run("click Kultareuna_Myytava 0 40");
		Assert.False(pc.kultareunaPaneeli.activeInHierarchy);
		Run("click Kultareuna_Myytava");
		Assert.True(pc.kultareunaPaneeli.activeInHierarchy);
	}

	[Fact]
	public void PrestigeMerkit() {
		var oma = C<UDMerkki>("OmaMerkki");
		var seuraava = C<UDMerkki>("SeuraavaMerkki");
		Run("wait 0.1");
		Assert.Equal("merkki3", oma.mainSr.sprite.name);
		Assert.Equal("merkki4", seuraava.mainImage.sprite.name);
		Run("send OmaMerkki AsetaPrestige 5");
		// At 5 the badge is merkki5 with no number. At 12, HaePrestigeMerkki takes index Min(12,
		// 9), which gives merkki9, and the number shows 12.
		Assert.Equal(("merkki5", ""), (oma.mainSr.sprite.name, oma.nroTeksti.text));
		Run("send OmaMerkki AsetaPrestige 12", "send SeuraavaMerkki AsetaPrestige 12");
		Assert.Equal(("merkki9", "12"), (oma.mainSr.sprite.name, oma.nroTeksti.text));
		Assert.Equal("merkki9", seuraava.mainImage.sprite.name);
		Assert.Equal(1, oma.nroTeksti.gameObject.transform.localScale.x);
		Run("send OmaMerkki AsetaPrestige 120");
		Assert.Equal(0.0055, oma.nroTeksti.gameObject.transform.localScale.x, 4);
	}

	[Fact]
	public void VaateGridElementinMerkkiJaKoko() {
		var element = C<VaateGridElement>("VaateGridElement");
		// Arg makes a sprite named paita; a send with no argument passes null, and the mark goes
		// transparent.
		Run("send VaateGridElement AsetaGridMerkki paita");
		Assert.Equal((1f, "paita"), (element.gridMerkki.color.a, element.gridMerkki.sprite.name));
		Run("send VaateGridElement AsetaGridMerkki");
		Assert.Equal(0, element.gridMerkki.color.a);
		Run("send VaateGridElement AsetaKoko 0.5");
		Assert.Equal(0.5f, element.tr.localScale.x);
	}
}
