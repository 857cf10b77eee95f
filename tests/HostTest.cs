using System.Collections.Generic;
using GameGlobalInfo;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty engine: no objects, saved settings or host calls.
public abstract class HostTest
{
	protected HostTest()
	{
		Application.Reset();
		PlayerPrefs.DeleteAll();
		ChannelActivity.current = new ChannelActivity();
		Constant.ShowVideo = true;
		GlobalInfo.selLevelNo = 0;
		Screen.SetResolution(800, 480, false);
	}

	protected static List<string> HostCalls { get { return ChannelActivity.current.calls; } }

	protected static void Frames(int count, float seconds = 0.125f)
	{
		for (int i = 0; i < count; i++) Application.RunFrame(seconds);
	}

	protected static T Add<T>(string name = "Object") where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static Constant NewConstant(Constant.QuDaoType channel)
	{
		var constant = Add<Constant>("Constant");
		constant.qudao = channel;
		return constant;
	}

	// The GamePlay scene of a level after its first frame.
	protected static GamePlayScene Level(int index, Constant.QuDaoType channel = Constant.QuDaoType.TEST)
	{
		GlobalInfo.selLevelNo = index;
		var scene = GamePlayScene.Build();
		Constant.instance.qudao = channel;
		Frames(1);
		return scene;
	}
}
