using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class FightTests {
	Animation_torsavia player1, player2;

	public FightTests () {
		// xUnit creates an instance per test, so every test starts from a freshly built scene.
		Fight.Load ();
		player1 = Fight.fighters [0];
		player2 = Fight.fighters [1];
	}

	static void Frames (params string[] lines) {
		foreach (var line in lines) {
			Fight.Step (line);
		}
	}

	static int Animation (Animation_torsavia fighter) {
		return fighter.animator.GetInteger ("animation");
	}

	[Fact]
	public void Fighter_walks_stops_jumps_crouches_and_punches () {
		Frames ("d");
		Assert.Equal (-2.5, player1.transform.position.x, 2);
		Assert.Equal (1, Animation (player1));
		// Holding left and right together cancels out.
		Frames ("", "q d");
		Assert.Equal (-2.5, player1.transform.position.x, 2);
		Assert.Equal (0, Animation (player1));
		Frames ("q", "s");
		Assert.Equal (-3, player1.transform.position.x, 2);
		Assert.Equal (3, Animation (player1));
		Frames ("x d");
		Assert.Equal (-3, player1.transform.position.x, 2);
		Frames ("x");
		Assert.Equal (5, Animation (player1));
		Frames ("z");
		Assert.Equal (2, Animation (player1));
		var rising = player1.rigidbody2D.velocity.y;
		Frames ("", "z");
		Assert.True (player1.transform.position.y > 0 && player1.rigidbody2D.velocity.y < rising);
	}

	[Fact]
	public void Punch_at_close_range_hurts_once () {
		// Nine steps of 0.5 take Player1 from -3 to 1.5, putting its punch box, centred 1 further
		// right, over Player2's body at 3. Three held frames still take only 10.
		Frames ("d", "d", "d", "d", "d", "d", "d", "d", "d", "x", "x", "x");
		Assert.Equal (240, player2.life_bar.vie);
		Assert.Equal (250, player1.life_bar.vie);
	}

	[Fact]
	public void Fireball_costs_a_third_and_hurts_50 () {
		Frames ("e d space", "", "");
		Assert.Equal (200, player2.life_bar.vie);
		// This is a third off the full meter plus two frames of refill: 1 - 0.333 + 0.02 ≈ 0.687.
		Assert.Equal (0.687, player1.life_bar.hado_bar.value, 3);
		Assert.Empty (Fight.Fireballs ());
	}

	[Fact]
	public void Fireball_on_a_low_meter_fails_and_hurts_the_thrower () {
		// Below a third the throw fails and costs the thrower 10.
		player1.life_bar.hado_bar.setValue (0.3f);
		Frames ("e d space", "", "", "");
		Assert.Equal (240, player1.life_bar.vie);
		Assert.Equal (250, player2.life_bar.vie);
		Assert.Empty (Fight.Fireballs ());
	}

	[Fact]
	public void Fireballs_that_meet_cancel () {
		// Both fighters throw on the same frame, and the fireballs meet between them.
		Frames ("e d space u j m");
		Assert.Equal (2, Fight.Fireballs ().Length);
		Frames ("", "", "");
		Assert.Equal (250, player1.life_bar.vie);
		Assert.Equal (250, player2.life_bar.vie);
		Assert.Empty (Fight.Fireballs ());
	}

	[Fact]
	public void Knock_out_then_restart () {
		// One 50-point fireball brings this to 0, which already knocks out. The restart then swaps
		// in new fighters with full life and meters.
		player2.life_bar.vie = 50;
		Frames ("e d space", "", "");
		Assert.Equal (6, Animation (player2));
		Assert.NotSame (player2, Fight.fighters [1]);
		Assert.Equal (250, Fight.fighters [1].life_bar.vie);
		Assert.Equal (1, Fight.fighters [0].life_bar.hado_bar.value);
	}

	[Fact]
	public void Meter_refills () {
		player1.life_bar.hado_bar.setValue (0.5f);
		Frames ("", "");
		// The value is 0.5 plus 0.01 for each of two frames.
		Assert.Equal (0.52, player1.life_bar.hado_bar.value, 3);
	}

	[Fact]
	public void Background_is_one_of_the_three () {
		// The pick is random, so only membership is checked.
		Assert.Contains (Fight.background.spriteRenderer.sprite, Fight.background.bgs);
	}

	[Fact]
	public void Yaka_answers_its_keys () {
		Frames ("d");
		Assert.Equal (0.5, Fight.yaka.transform.position.x, 2);
		Assert.Equal (1, Fight.yaka.animator.GetInteger ("animation"));
		Frames ("q", "q", "");
		// Two frames of 0.5 to the left from 0.5 end at -0.5, and the empty frame ends the walk
		// animation.
		Assert.Equal (-0.5, Fight.yaka.transform.position.x, 2);
		Assert.Equal (0, Fight.yaka.animator.GetInteger ("animation"));
	}

	[Fact]
	public void Hadoken_needs_all_three_keys () {
		Frames ("d e space");
		// All three keys on one frame start it; dropping one key returns it to 0.
		Assert.Equal (1, Fight.hadoken.animator.GetInteger ("animation"));
		Frames ("d e");
		Assert.Equal (0, Fight.hadoken.animator.GetInteger ("animation"));
	}

	[Fact]
	public void Bar_clamps_places_scales_and_drains () {
		var bar = player1.life_bar.life_bar;
		bar.setValue (1.5f);
		Assert.Equal (1, bar.value);
		// The position is the anchor at -5 plus half the length of 4.
		Assert.Equal (-3, bar.transform.position.x, 2);
		Assert.Equal (4, bar.transform.localScale.x, 2);
		bar.setValue (0.5f);
		Assert.Equal (-4, bar.transform.position.x, 2);
		Assert.Equal (2, bar.transform.localScale.x, 2);
		bar.speedLoad = -1;
		// A speed of -1 takes 0.1 off per frame, and the value stops at 0.
		bar.setValue (0.05f);
		Frames ("");
		Assert.Equal (0, bar.value);
	}

	[Fact]
	public void Life_bar_knocks_out_below_zero_and_refuses_a_throw_at_a_third () {
		player1.life_bar.vie = 5;
		player1.life_bar.poing_recu ();
		Assert.Equal (-5, player1.life_bar.vie);
		Assert.True (player1.isdead);
		Assert.Equal (6, Animation (player1));
		player2.life_bar.hado_bar.setValue (0.333f);
		Assert.False (player2.life_bar.lancer_hado ());
		Assert.Equal (0.333f, player2.life_bar.hado_bar.value);
	}

	[Fact]
	public void Knocked_out_fighter_cannot_punch_or_move () {
		player1.killed ();
		Frames ("d");
		Assert.False (player1.box_poing.enabled);
		Assert.True (player1.box_body.enabled);
		Assert.Equal (-3, player1.transform.position.x, 2);
	}

	[Fact]
	public void Spent_fireball_ignores_triggers () {
		Frames ("e d space");
		// A flagged fireball passes through without hurting.
		Fight.Fireballs ().Single ().is_destroy = true;
		Frames ("", "", "");
		Assert.Equal (250, player2.life_bar.vie);
	}
}
