/*
 * Xunit tests that each start from a freshly built scene 0, which the Play constructor provides.
 * They drive the game only through clicks, keys, pointer moves and whole frames, then check which
 * panels show, where knights and spells are, and which clips play. Several wait with bounded loops
 * for an event that comes at random, or accept either outcome of a random choice; since Random is
 * seeded once, runs repeat.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the game, as a player plays it.</summary>
public class JobTests : Play {
	[Fact]
	public void IntroIsSkippedByClicksAndSpaceThenPlayStarts() {
		Click();
		Assert.False(Shown("start"));
		Assert.True(Shown("a1"));
		// Space is held for exactly one frame, because Release clears it at the end of that frame.
		Input.Hold(KeyCode.Space);
		Engine.Frame();
		Assert.False(Shown("a1"));
		Assert.True(Shown("a2"));
		// The a2 panel is still shown after 75 more frames and gives way to a3 on the 76th without
		// any input.
		Frames(75);
		Assert.True(Shown("a2"));
		Engine.Frame();
		Assert.True(Shown("a3"));
		Click();
		Assert.True(Shown("a4") && Shown("superknight"));
		Assert.False(Logic.active);
		// Four further clicks step from a4 through to the end of the intro and turn play on.
		for (int i = 0; i < 4; i++) {
			Click();
		}
		Assert.False(Shown("a7"));
		Assert.True(Logic.active);
		Assert.Equal("Walk", GameObject.Find("superknight").animation.clip);
	}

	[Fact]
	public void KnightsSpawnOneFrameSoonerEachTimeWhilePlayIsOn() {
		Animation sky = GameObject.Find("sky").animation;
		Engine.Frame();
		Assert.False(sky.enabled);
		StartPlay();
		// The first knight appears on the 100th frame of play. The second comes 99 frames later
		// (98 + 1), one frame sooner than the first.
		Frames(99);
		Assert.Empty(Object.FindObjectsOfType<Knight>());
		Assert.True(sky.enabled && sky.isPlaying);
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<Knight>());
		Frames(98);
		Assert.Single(Object.FindObjectsOfType<Knight>());
		Engine.Frame();
		Assert.Equal(2, Object.FindObjectsOfType<Knight>().Length);
	}

	[Fact]
	public void KnightsWalkClimbChangeRoomsAndTalk() {
		StartPlay();
		Knight knight = FirstKnight();
		Assert.Same(Room("room1"), knight.room);
		Assert.Contains(knight, Room("room1").knights);
		// After 420 frames the knight has climbed to level 2. Because room2's direction is -1, it
		// walks left with a negative speed and a mirrored scale.
		Frames(420);
		Assert.Equal(2, knight.level);
		Assert.True(knight.speed < 0 && knight.transform.localScale.x < 0);
		Assert.Contains(knight, Room("room2").knights);
		Assert.DoesNotContain(knight, Room("room1").knights);

		// This waits at most 2500 frames for a Bubble to appear.
		for (int i = 0; i < 2500 && Object.FindObjectOfType<Bubble>() == null; i++) {
			Engine.Frame();
		}
		Bubble bubble = Object.FindObjectOfType<Bubble>();
		Engine.Frame();
		Assert.True(bubble.knight.level > 1);
		// After one frame the bubble sits 140 units above its knight.
		Assert.Equal(bubble.knight.transform.position.y + 140, bubble.transform.position.y);
		Frames(bubble.delay + 1);
		// Object's == treats a destroyed object as null, so this shows the bubble was removed
		// after its delay.
		Assert.True(bubble == null);
	}

	[Fact]
	public void WitchCastsFireOrEarthFromHerself() {
		StartPlay(false);
		Transform witch = GameObject.Find("witch").transform;
		Assert.Equal(-1, witch.localScale.x);
		Frames(20);
		GameObject cast = GameObject.Find("spelleffect");
		Assert.Equal(witch.position.y, cast.transform.position.y);
		// The witch picks Cast1 (fire into some room) or Cast2 (earth, which shakes the tower).
		// The test accepts either choice.
		if (cast.animation.clip == "Cast1") {
			Assert.Contains(Object.FindObjectsOfType<Room>(), r => r.spell != null && r.spell.Type == 1);
		} else {
			Assert.Equal("Cast2", cast.animation.clip);
			Assert.True(GameObject.Find("tower").animation.isPlaying);
		}
	}

	[Fact]
	public void PlayerCastsWaterAndAirOnTheHoveredRoom() {
		StartPlay();
		Frames(20);
		Hover("room3");
		Click();
		// The spell's Start runs in the frame after the click, so one more frame passes before the
		// room is checked.
		Engine.Frame();
		Assert.Equal(3, Room("room3").spell.Type);
		Frames(100);
		// The right button casts air, the left casts water.
		Click(1);
		Engine.Frame();
		Assert.Equal(4, Room("room3").spell.Type);
	}

	[Fact]
	public void FireBurnsTheRoomsKnightsAndWaterPutsItOut() {
		StartPlay();
		Knight knight = FirstKnight();
		Cast(1, "room1");
		Frames(70);
		// The fire has killed the knight within 70 frames, and 10 more frames leave its x
		// unchanged.
		Assert.True(knight.Health < 0);
		Assert.DoesNotContain(knight, Room("room1").knights);
		float x = knight.transform.position.x;
		Frames(10);
		Assert.Equal(x, knight.transform.position.x);
		Hover("room1");
		Click();
		Engine.Frame();
		Assert.True(Room("room1").spell == null);
	}

	[Fact]
	public void SunsetWithKnightsAboutShowsPanelsB() {
		StartPlay();
		Knight knight = FirstKnight();
		Spell fire = Cast(1, "room2");
		// Moving the sun to y -170 brings sunset within 3 frames.
		GameObject.Find("sun").transform.position = new Vector3(600, -170, 0);
		Frames(3);
		Assert.False(Logic.active);
		Assert.True(Shown("b1"));
		// The b1 panel is placed 170 units above the knight.
		Assert.Equal(knight.transform.position.y + 170, GameObject.Find("b1").transform.position.y);
		Click();
		Assert.True(Shown("b2") && !Shown("b1"));
		Assert.Equal("Hide", knight.animation.clip);
		Click();
		Assert.True(Shown("b3"));
		Assert.Equal("Hide", fire.animation.clip);
		Click();
		Click();
		Assert.True(Shown("end") && !Shown("b4"));
	}

	[Fact]
	public void FireGrowingPastSizeThreeShowsPanelsC() {
		StartPlay();
		// Four fires stack room2's spell to size 4, past 3.
		for (int i = 0; i < 4; i++) {
			Cast(1, "room2");
		}
		Assert.False(Logic.active);
		Assert.True(Shown("c0") && Shown("c1"));
		Click();
		Click();
		Assert.True(Shown("c3") && !Shown("c2"));
		// The c4 panel follows c3 after 10 frames with no click.
		Frames(10);
		Assert.True(Shown("c4"));
		Click();
		Assert.True(Shown("end") && !Shown("c3"));
	}

	[Fact]
	public void KnightReachingTheWitchShowsPanelsDAndFloods() {
		StartPlay();
		Knight knight = FirstKnight();
		Spell fire = Cast(1, "room2");
		// This point overlaps the witch's box, since |40 - 0| * 2 = 80 < 60 + 40, and also the
		// border's box, since 10 < 20 + 40. One frame therefore sends the triggers.
		knight.transform.position = new Vector3(40, 825, 0);
		Engine.Frame();
		Assert.False(Logic.active);
		Assert.Equal("Die", GameObject.Find("witch").animation.clip);
		Assert.Equal(-1, GameObject.Find("princess").transform.localScale.x);
		for (int i = 1; i <= 3; i++) {
			Click();
			Assert.True(Shown("d" + i));
		}
		Click();
		Assert.True(Shown("end") && !Shown("d3"));
		Assert.Equal("Hide", fire.animation.clip);
		Engine.Frame();
		Assert.True(Object.FindObjectsOfType<Shed>().Length >= 15);
		Frames(120);
		Assert.True(knight.transform.position.y < 825 - 1000);
	}

	[Fact]
	public void AfterAnEndingAClickStartsANewGameAndEscapeQuits() {
		StartPlay();
		FirstKnight();
		GameObject.Find("sun").transform.position = new Vector3(600, -170, 0);
		Frames(3);
		Click();
		Assert.True(Shown("b2") && !Shown("start"));
		for (int i = 0; i < 3; i++) {
			Click();
		}
		Assert.True(Shown("end"));
		// The click on "end" reloads the scene: start is shown again, no knights remain and play
		// is off.
		Click();
		Assert.True(Shown("start") && !Shown("end"));
		Assert.Empty(Object.FindObjectsOfType<Knight>());
		Assert.False(Logic.active);
		Input.Hold(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CloudsDriftAndTheThingCatchesFire() {
		Transform cloud = GameObject.Find("cloud").transform;
		float x = cloud.position.x;
		Frames(10);
		// Ten frames at speed 0.3 move the cloud 3 units. The comparison holds to 3 decimal
		// places.
		Assert.Equal(x + 10 * GameObject.Find("cloud").GetComponent<Cloud>().speed, cloud.position.x, 3);
		Thing thing = Object.FindObjectOfType<Thing>();
		Assert.Equal("object1", (thing.renderer as SpriteRenderer).sprite.name);
		// This waits at most 5000 frames for the thing to catch fire, then one more frame for its
		// broken sprite.
		for (int i = 0; i < 5000 && !thing.OnFire; i++) {
			Engine.Frame();
		}
		Engine.Frame();
		Assert.Equal("object1-broken", (thing.renderer as SpriteRenderer).sprite.name);
	}
}
