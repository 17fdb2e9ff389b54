// Stand-in for the Unity scene "Init" (build index 0): the objects kept across scenes and the boot.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static SceneKit;

public static class InitScene
{
    /// <summary>
    /// Builds the boot objects: CommonManager with its animator-hash and two audio children, the ad
    /// and attribution managers, the notification test panel and, last, InitController.
    /// </summary>
    public static void Build()
    {
        var common = Make("CommonManager", null, typeof(CommonManager));
        Make("AnimatorHashContent", common, typeof(AnimatorHashContent));
        // One mixer is shared by both audio controllers; Audio gives each controller its own group
        // named after its type.
        var mixer = new AudioMixer { name = "AudioMixer" };
        // Clip names come from the enum, so _audioClip[i] holds the clip for the i-th enum name.
        Audio<AmbientBGM>(common, mixer, "BGMVolume", Enum.GetNames(typeof(AmbientBGM.BGM_AudioClip)));
        Audio<AmbientSE>(common, mixer, "SEVolume", Enum.GetNames(typeof(AmbientSE.SE_AudioClip)));

        Make("IronSourceManager", null, typeof(IronSourceManager));
        var appsFlyer = Make("AppsFlyerManager", null, typeof(AppsFlyerManager));
        Make("AppsFlyerTrackerCallbacks", appsFlyer);

        var notification = Make("LocalNotificationActivity", null, typeof(LocalNotificationActivity), typeof(LocalNotificationDemo));
        var activity = notification.GetComponent<LocalNotificationActivity>();
        activity.day = 1;
        var demo = notification.GetComponent<LocalNotificationDemo>();
        demo.localNotification = activity;
        // Reflection gives every public InputField field of the demo a child of the same name, so
        // a new field of that type is filled without any change here.
        foreach (var f in typeof(LocalNotificationDemo).GetFields().Where(f => f.FieldType == typeof(InputField)))
        {
            f.SetValue(demo, Make<InputField>(f.Name, notification));
        }
        Click(Make<Button>("SetValue", notification), demo.SetValue);
        Click(Make<Button>("SetRepeatOn", notification), () => demo.SetRepeat(true));
        Click(Make<Button>("SetRepeatOff", notification), () => demo.SetRepeat(false));
        // The toggle's bool value goes straight to SetNotification.
        Make<Toggle>("SetNotification", notification).onValueChanged.AddListener(activity.SetNotification);

        Make("InitController", null, typeof(InitController));
    }

    static void Audio<T>(GameObject parent, AudioMixer mixer, string volumeName, string[] clips) where T : BaseAmbientAudioController
    {
        var audio = Make<T>(typeof(T).Name, parent);
        audio._VolumeName = volumeName;
        // Clips load from Resources under Audio/<type name>/<clip name>, e.g.
        // Audio/AmbientSE/<name>; Resources.Load returns null for a missing one.
        audio._audioClip = clips.Select(c => Resources.Load<AudioClip>("Audio/" + typeof(T).Name + "/" + c)).ToArray();
        audio.GetComponent<AudioSource>().outputAudioMixerGroup = new AudioMixerGroup { name = typeof(T).Name, audioMixer = mixer };
    }
}
