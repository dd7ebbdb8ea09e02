/*
 * Drives the fishing scene through the SceneTest helpers. Each test writes a save, starts the
 * scene, then acts on it by sending messages, moving transforms or stepping frames. It then checks
 * renderers, animator flags, lure phases and tackle values. StartWithRod must run first, because
 * it writes the save that Start reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishingSceneTests : SceneTest
{
    /// <summary>
    /// Builds the save JSON by concatenation, so StartWithRod(3) writes
    /// {"EquipTackle":3,"BonusDayTime":"…"} with Today inside the quotes.
    /// </summary>
    private void StartWithRod(int rod)
    {
        WriteSave("{\"EquipTackle\":" + rod + ",\"BonusDayTime\":\"" + Today + "\"}");
        Start();
    }

    [Fact]
    public void TheEquippedRodIsAppliedAtStart()
    {
        StartWithRod(3);
        Assert.All(Get<SkinnedMeshRenderer>("Rod").materials, m => Assert.Equal("rod_03", m.mainTexture.name));
        TackleManager tackle = Get<TackleManager>("Rod");
        Assert.Equal(TackleManager.TackleType.Tackle_03, Singleton<PlayerManager>.Instance.Player.CurrentEquipRod);
        // The tuple compares all four rod stats in one assertion, so a failure reports every value
        // at once.
        Assert.Equal((25f, 55f, 195f, 160f), (tackle.RodPower, tackle.CastLength, tackle.LineLength, tackle.TolerantFishSize));
        // Compared to three decimal places, because MaxLineLength may carry float rounding.
        Assert.Equal(130f, tackle.MaxLineLength, 3);
    }

    [Fact]
    public void TheCastDrivesTheAnimatorTheLureAndThePlayer()
    {
        StartWithRod(0);
        Animator animator = Get<Animator>("Player/PlayerModel");
        BassLure lure = Get<BassLure>("LureRoot");

        // The loop's swing: the animation event's message starts the coroutine, which swings after a
        // one-second wait (30 frames, and the one it resumes in), front first, then back.
        Send("Player/PlayerModel", "StateCastLoop");
        for (int swing = 0; swing < 2; swing++)
        {
            Send("Player/PlayerModel", "AnimationCastingChage");
            // The flag is still false right after the message, which shows the swing waits for the
            // coroutine and does not happen at once.
            Assert.False(animator.GetBool(swing == 0 ? "IsCastFront" : "IsCastBack"));
            for (int frame = 0; frame < 31; frame++)
            {
                Engine.Frame();
            }
            Assert.Equal((swing == 0, swing == 1), (animator.GetBool("IsCastFront"), animator.GetBool("IsCastBack")));
        }

        Send("Player/PlayerModel", "StateCastHold");
        Assert.True(animator.GetBool("IsCast"));
        Assert.Equal(BassLure.CastPhase.Hold, lure.Phase);
        Send("Player/PlayerModel", "AnimatorReceiveCastHoldEnd");
        Assert.True(animator.GetBool("IsCastThrow"));
        Assert.Equal(BassLure.CastPhase.Throw, lure.Phase);
        Assert.True(Get<Player>("Player").IsCastThrow);
        Send("Player/PlayerModel", "AnimatorReceiveLureMove");
        Assert.Equal(BassLure.CastPhase.Released, lure.Phase);

        Send("Player/PlayerModel", "StateWaitRitriave");
        string[] flags = { "FlgRitriaveF", "FlgRitriaveL", "FlgRitriaveR", "FlgRitriaveFU", "FlgRitriaveLU", "FlgRitriaveRU" };
        for (int i = 0; i < flags.Length; i++)
        {
            Send("Player/PlayerModel", "WaitRitriaveDirection", (Player.Direction)i);
            // Where keeps only the flags whose animator bool is true, so matching a one-element
            // array proves that direction i sets flags[i] and clears the other five.
            Assert.Equal(new[] { flags[i] }, flags.Where(animator.GetBool));
        }

        // Passing true to StateWait must also clear IsStandRitriave and every direction flag, and
        // return the lure to Rest.
        Send("Player/PlayerModel", "StateWait", true);
        Assert.False(animator.GetBool("IsCast") || animator.GetBool("IsCastThrow"));
        Assert.DoesNotContain(flags.Append("IsStandRitriave"), animator.GetBool);
        Assert.Equal("Wait", animator.StateName);
        Assert.Equal(BassLure.CastPhase.Rest, lure.Phase);
    }

    [Fact]
    public void TheShadowLiesOnTheGroundUnderTheLure()
    {
        StartWithRod(0);
        At("LureRoot").transform.position = new Vector3(0, 1, 5);
        Engine.Frame();

        Transform shadow = At("ShadowRoot/Shadow").transform;
        // The positions are compared as formatted strings, which round to two decimals, so the
        // shadow under a lure at (0,1,5) must land at y 0.02 and z 4.90.
        Assert.Equal("(0.00, 0.02, 4.90)", shadow.position.ToString());
        Assert.Equal(Bass3Define.LureShadowOffsetScale[0].ToString(), shadow.localScale.ToString());
        Assert.True(Get<MeshRenderer>("ShadowRoot/Shadow/ShadowMesh").enabled);
    }

    [Fact]
    public void TheShadowHidesWhenTheLureIsHighInAFightOrOverNoGround()
    {
        StartWithRod(0);
        MeshRenderer mesh = Get<MeshRenderer>("ShadowRoot/Shadow/ShadowMesh");

        // Three hiding causes are tried in turn: a lure raised to y 5, a fight at normal height,
        // and a deactivated ground. Each step undoes the cause before it.
        At("LureRoot").transform.position = new Vector3(0, 5, 5);
        Engine.Frame();
        Assert.False(mesh.enabled);

        At("LureRoot").transform.position = new Vector3(0, 1, 5);
        Singleton<FishManager>.Instance.IsFighting = true;
        Engine.Frame();
        Assert.False(mesh.enabled);

        Singleton<FishManager>.Instance.IsFighting = false;
        At("Ground").SetActive(false);
        Engine.Frame();
        Assert.False(mesh.enabled);
    }

    [Fact]
    public void TheLockGaugeStaysBetweenZeroAndItsMaximum()
    {
        StartWithRod(0);
        TackleManager tackle = Get<TackleManager>("Rod");
        tackle.AddElektelVolume();
        // One call adds 20 × deltaTime. The later asserts show that 200 additions stop at 100
        // (rate 1) and that 400 subtractions stop at 0.
        Assert.Equal(20f * Time.deltaTime, tackle.NowElektelVolume, 4);
        for (int i = 0; i < 200; i++)
        {
            tackle.AddElektelVolume();
        }
        Assert.Equal(100f, tackle.NowElektelVolume);
        Assert.Equal(1f, tackle.ElektelVolumeRate);
        for (int i = 0; i < 400; i++)
        {
            tackle.SubElektelVolume();
        }
        Assert.Equal(0f, tackle.NowElektelVolume);
    }
}
