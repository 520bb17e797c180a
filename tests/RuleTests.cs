/*
 * Xunit tests of single rules: damage and death, falls, and how spells combine, expire and spread.
 * Each test sets up the case directly, either by calling a script's method or by casting through
 * Play.Cast, and then counts frames to the effect.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules the jobs rest on, and their branches.</summary>
public class RuleTests : Play {
	[Fact]
	public void OnlyTheKillingHitCountsAndTakesTheKnightFromItsRoom() {
		StartPlay();
		Knight knight = FirstKnight();
		// The first hit of 60 does not kill. The second kills and returns true, taking the knight
		// from room1 and stopping it. A third returns false because the knight is already dead.
		Assert.False(knight.Damage(60));
		Assert.Contains(knight, Room("room1").knights);
		Assert.True(knight.Damage(60));
		Assert.DoesNotContain(knight, Room("room1").knights);
		Assert.Equal(0, knight.speed);
		Assert.Equal("Burn", knight.animation.clip);
		Assert.False(knight.Damage(60));
	}

	[Fact]
	public void AFallDuringAClimbLandsOneFloorBelowWhereItBegan() {
		StartPlay();
		Knight knight = FirstKnight();
		// After 322 frames the knight is on the ladder, above y 50 but still on level 1.
		Frames(322);
		float y = knight.transform.position.y;
		Assert.True(y > 50 && knight.level == 1);
		knight.LevelDown(-13.75f);
		Frames(30);
		Assert.Equal(0, knight.level);
		// The fall lands one floor below room1's y of 0, between -178.75 and -165.
		Assert.InRange(knight.transform.position.y, -165 - 13.75f, -165);
		Assert.Equal(Color.black, (knight.renderer as SpriteRenderer).color);
		float x = knight.transform.position.x;
		Frames(10);
		Assert.Equal(x, knight.transform.position.x);
	}

	[Fact]
	public void EarthKnocksKnightsInEveryRoomDown() {
		StartPlay();
		Knight knight = FirstKnight();
		Cast(2, "room4");
		Assert.True(GameObject.Find("tower").animation.isPlaying);
		Assert.Equal("Fall", knight.animation.clip);
		Frames(13);
		Assert.Equal(0, knight.level);
		Assert.Equal(0, knight.speed);
		// The earth spell is gone within 13 frames.
		Assert.Empty(Object.FindObjectsOfType<Spell>());
	}

	[Fact]
	public void SpellsGrowReplaceOrPutOutTheRoomsSpell() {
		StartPlay();
		Spell fire = Cast(1, "room2");
		Cast(1, "room2");
		Assert.Equal(2, fire.size);
		// Air cast on fire grows the fire to size 3 instead of adding a spell. Water then puts the
		// fire out.
		Cast(4, "room2");
		Assert.Equal(3, fire.size);
		Assert.Same(fire, Room("room2").spell);
		Assert.Single(Object.FindObjectsOfType<Spell>(), s => s.Type == 1);
		Cast(3, "room2");
		Assert.True(Room("room2").spell == null && fire == null);

		Spell air = Cast(4, "room5");
		// Fire replaces air in room5 and starts at size 1. Water replaces air in room3 in the same
		// way.
		fire = Cast(1, "room5");
		Assert.True(air == null);
		Assert.Same(fire, Room("room5").spell);
		Assert.Equal(1, fire.size);

		air = Cast(4, "room3");
		Spell water = Cast(3, "room3");
		Assert.True(air == null);
		Assert.Same(water, Room("room3").spell);
	}

	[Fact]
	public void WaterAndAirExpireOnlyWhilePlayIsOn() {
		StartPlay();
		Spell water = Cast(3, "room4");
		Logic.active = false;
		// With play off, 60 frames pass without the water expiring. Once play is back on, it is
		// gone after one frame.
		Frames(60);
		Assert.Same(water, Room("room4").spell);
		Logic.active = true;
		Engine.Frame();
		Assert.True(Room("room4").spell == null && water == null);
	}

	[Fact]
	public void AFireLeftAloneGrowsAgainAfterItsSpreadDelay() {
		StartPlay();
		Spell fire = Cast(1, "room5");
		// The fire is still size 1 at 10 frames before duration + spreadDelay, and size 2 at 10
		// frames after.
		Frames(fire.duration + fire.spreadDelay - 10);
		Assert.Equal(1, fire.size);
		Frames(20);
		Assert.Equal(2, fire.size);
	}

	[Fact]
	public void WaterDripsShedsAndAirBlowsWindAndBoostsKnights() {
		StartPlay();
		Knight knight = FirstKnight();
		Cast(4, "room1");
		float x = knight.transform.position.x;
		Frames(10);
		// Air triples the knight's step, so 10 frames move it 10 × 3 × speed.
		Assert.Equal(x + 10 * 3 * knight.speed, knight.transform.position.x, 3);
		Cast(4, "room2");
		Cast(3, "room4");
		Frames(40);
		Wind[] winds = Object.FindObjectsOfType<Wind>();
		Assert.Contains(winds, w => w.direction == 1);
		Assert.Contains(winds, w => w.direction == -1);
		Assert.NotEmpty(Object.FindObjectsOfType<Shed>());
	}

	[Fact]
	public void TheSpellIsReadyOnlyAfterItsDelayAndStaysReadyWithNoRoom() {
		StartPlay();
		Frames(20);
		Click();
		// A click with no room hovered plays Cast3 and leaves the spell ready. The click on room2
		// right after the one on room1 comes before the delay and casts nothing.
		Assert.Equal("Cast3", GameObject.Find("spelleffect").animation.clip);
		Hover("room1");
		Click();
		Engine.Frame();
		Assert.Equal(3, Room("room1").spell.Type);
		Hover("room2");
		Click();
		Engine.Frame();
		Assert.True(Room("room2").spell == null);
	}
}
