/*
 * Tests that call game classes in-process: sound pooling in SoundMgr, a drag handle moving its
 * target, MathUtil's gold string and angle, the generic state machine FsmClass, and TargetValue
 * stepping toward a target. Time is moved forward with Host.Wait, so each timed expectation, such
 * as sounds going idle or the drag taking effect, is checked only after a wait. SoundMgr.Instance
 * is a shared singleton, so the sound test sets its prefs folder and effect volume before use and
 * waits first, so sounds from earlier plays no longer count.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void SoundMgr_ReusesPooledSounds()
    {
        // Points the game's prefs at a fixed temp folder before SoundMgr is first used; the path
        // is fixed, so every run of this test shares it.
        System.Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Path.Combine(Path.GetTempPath(), "core-tests-prefs"));
        const string path = "sound/play_fail";
        SoundMgr mgr = SoundMgr.Instance;
        // Full effect volume is set before the plays, so the result does not rest on what earlier
        // use of the shared singleton left.
        mgr.SetVolume_effect(1f);
        Host.Wait(1.5f); // sounds left by earlier plays go idle and turn off

        // Same-over sounds restart their first instance, even while it plays.
        Sound btn = mgr.PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, "sound/play_on_02", 1f, false, true);
        // Assert.Same proves that no second instance is made: the pool hands back btn itself,
        // although btn was just started.
        Assert.Same(btn, mgr.PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, "sound/play_on_02", 1f, false, true));

        // Effects overlap on a second instance while the first is active, and reuse it once idle.
        Sound first = mgr.PlayEffectSound(path);
        // Played again while first is still active, the same path gets a new instance, so both can
        // sound at once.
        Sound second = mgr.PlayEffectSound(path);
        Assert.NotSame(first, second);
        Assert.True(first.gameObject.activeSelf);

        // 1.5 s outlasts play_fail here, so first turns inactive and can be handed out again.
        Host.Wait(1.5f);
        Assert.False(first.gameObject.activeSelf);
        // With both instances idle, the pool hands back first, the earlier one, and turns it on
        // again.
        Assert.Same(first, mgr.PlayEffectSound(path));
        Assert.True(first.gameObject.activeSelf);

        // A path-based BGM stops the one before it.
        mgr.PlayBgm(path);
        // LoadSound for the BGM type and the same path returns the sound PlayBgm started, so its
        // AudioSource can be checked.
        Sound bgm = mgr.LoadSound(SoundMgr.eTYPE.BGM, path, 1f, true, true);
        Assert.True(bgm.sound_audio.isPlaying);
        mgr.PlayBgm("sound/play_on_02");
        // Starting a different BGM path stops the earlier AudioSource instead of letting both
        // play.
        Assert.False(bgm.sound_audio.isPlaying);
    }

    [Fact]
    public void DragObject_MovesItsTarget()
    {
        // No AddComponent is called: the test counts on a new GameObject already carrying a
        // RectTransform.
        RectTransform target = new GameObject("target").GetComponent<RectTransform>();
        GameObject handle = new GameObject("handle");
        uTools.uDragObject drag = handle.AddComponent<uTools.uDragObject>();
        drag.target = target;

        // One drag event with a delta of (30, -10); no event system is passed.
        drag.OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { delta = new Vector2(30, -10) });
        // The position is read only after half a second of frames, so the move may be applied in a
        // later frame.
        Host.Wait(0.5f);

        // Assert.Equal uses Equals, which compares exactly, not the approximate ==; the target
        // moves by the whole delta while the handle itself stays at the origin.
        Assert.Equal(new Vector3(30, -10, 0), target.localPosition);
        Assert.Equal(Vector3.zero, handle.transform.localPosition);
    }

    [Fact]
    public void MathUtil_GoldStringAndUpAngle()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE would group digits with dots, so the expected commas show GetGoldString does not
        // follow the current culture; finally restores the culture for whatever runs next on this
        // thread.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("1,234,567", MathUtil.GetGoldString(1234567));
            Assert.Equal("999", MathUtil.GetGoldString(999));
            // A negative amount keeps its sign ahead of the grouped digits.
            Assert.Equal("-1,000", MathUtil.GetGoldString(-1000));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        // The last argument 3 is the precision in decimal places; from forward, turning to +x
        // gives 90 and to -x gives 270, so the angle runs 0 to 360, not -180 to 180.
        Assert.Equal(90f, MathUtil.UpAngle(Vector3.forward, new Vector3(1, 0, 0)), 3);
        Assert.Equal(270f, MathUtil.UpAngle(Vector3.forward, Vector3.left), 3);
        Assert.Equal(180f, MathUtil.UpAngle(Vector3.back, Vector3.forward), 3);
        // The flat part of (0, 5, -2) is (0, 0, -2), which points back, so the height of 5 leaves
        // the angle at 0.
        Assert.Equal(0f, MathUtil.UpAngle(Vector3.back, new Vector3(0, 5, -2).normalized), 3);
    }

    enum eKEY { a, b, c }

    /// <summary>
    /// Logs each call with its own key, so the test can assert the exact order of Enter, Update and
    /// End across switches.
    /// </summary>
    class LogState : FsmState<eKEY>
    {
        List<string> m_log;
        public LogState(eKEY _key, List<string> _log) : base(_key) { m_log = _log; }
        public override void Enter() { m_log.Add("enter " + getState); }
        public override void Update() { m_log.Add("update " + getState); }
        public override void End() { m_log.Add("end " + getState); }
    }

    [Fact]
    public void FsmClass_SwitchesStates()
    {
        List<string> log = new List<string>();
        FsmClass<eKEY> fsm = new FsmClass<eKEY>();
        fsm.AddFsm(new LogState(eKEY.a, log));
        fsm.AddFsm(new LogState(eKEY.b, log));

        fsm.Update(); // no state yet: nothing runs
        fsm.SetState(eKEY.a);
        fsm.Update();
        fsm.SetState(eKEY.b);
        fsm.SetState(eKEY.c); // unknown: b keeps running
        fsm.Update();
        fsm.SetState(eKEY.b); // the same state is ended and entered again

        // Leaving a state ends it before the next one is entered, and the unknown key c adds
        // nothing to the log.
        Assert.Equal(new[] { "enter a", "update a", "end a", "enter b", "update b", "end b", "enter b" }, log);
        Assert.Equal(eKEY.b, fsm.getCurrentState.getState);
    }

    [Fact]
    public void TargetValue_StopsOnItsTarget()
    {
        TargetValue value = new TargetValue();
        value.SetValue(1f);
        value.SetTarget(0f);
        value.SetSpeed(0.4f);

        // One step of 1 s at speed 0.4 moves 1 toward 0 by 0.4, to 0.6.
        value.Update(1f);
        Assert.Equal(0.6f, value.getValue, 4);
        Assert.True(value.isMoveing);

        value.Update(2f); // would pass the target
        // 0.6 − 0.4 × 2 = −0.2 would pass 0, so the value stops exactly on the target and movement
        // ends.
        Assert.Equal(0f, value.getValue);
        Assert.False(value.isMoveing);

        value.SetTarget(225f);
        value.SetSpeed(70f);
        // From 0, 200 steps at speed 70 reach 225 only if Time.deltaTime is at least 225 / (70 ×
        // 200) ≈ 0.016 s; they must then end exactly on 225, not past it.
        for (int i = 0; i < 200; ++i)
            value.Update(); // Time.deltaTime steps
        Assert.Equal(225f, value.getValue);
    }
}
