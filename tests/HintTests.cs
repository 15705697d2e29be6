/*
 * Checks the hint label that fades in while the player is inside the Hint area, the cursor lock
 * from a click and escape, and a bone held at its start position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HintTests
{
	[Fact]
	public void HintFadesInWhileThePlayerIsInsideAndOutWhenTheyPart()
	{
		Play.Mission(0);
		var label = GUI.labels.Single();
		Assert.Equal((365f, 0f), (label.rect.x, label.rect.y));
		Assert.True(label.color.a < 0.01f);
		// Alpha rises by about 0.5 per second, reaching roughly 0.5 after 1 s and full by 2.1 s.
		Play.Do("press Start_Target", "wait 1");
		Assert.InRange(GUI.labels.Single().color.a, 0.45f, 0.55f);
		Play.Do("wait 1.1");
		Assert.True(GUI.labels.Single().color.a >= 1);
		Assert.Equal(Play.Get<HintManagement>("Hint").message, GUI.labels.Single().text);

		// Moving the hint 5 units away parts the player from it; within 1 s no Hint outside the
		// Prefabs root remains, and the label is back to about half alpha.
		Play.Obj("Hint").transform.localPosition = new Vector3(0, 0, 5);
		Play.Do("wait 1");
		Assert.DoesNotContain(Engine.objects, g => g.name == "Hint" && g.transform.root.name != "Prefabs");
		Assert.InRange(GUI.labels.Single().color.a, 0.45f, 0.55f);

		Play.Do("click 0");
		Assert.True(Screen.lockCursor && !Cursor.visible);
		Play.Do("key escape");
		Assert.True(!Screen.lockCursor && Cursor.visible);
	}

	[Fact]
	public void PinnedBoneKeepsItsLocalPositionFromStart()
	{
		Play.Mission(0);
		var bone = Play.Obj("Bone").transform;
		var start = bone.localPosition;
		bone.localPosition = new Vector3(1, 2, 3);
		Play.Do("wait 0.02");
		Assert.Equal(start, bone.localPosition);
	}
}
