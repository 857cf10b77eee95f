// The start: plays the host's part for one level of GamePlay (argument 1-5, default 1) on the OPPO
// channel and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using GameGlobalInfo;

GlobalInfo.selLevelNo = (args.Length > 0 ? int.Parse(args[0]) : 1) - 1;
var scene = GamePlayScene.Build();
Constant.instance.qudao = Constant.QuDaoType.OPPO;
var windows = new[] { scene.player.CongratWin, scene.kill.lastCongratWin, scene.player.FailedWin };
Input.SetAxis("Vertical", 1);
Application.RunFrame(0.02f);
Console.WriteLine("counters: " + Counters());
foreach (var person in scene.people) {
	while (scene.player.transform.position.z < person.transform.position.z - 10) Application.RunFrame(0.02f);
	scene.Reach(person);
	Console.WriteLine("ate " + person.tag + ", counters: " + Counters());
}
while (!windows.Any(w => w.activeSelf)) Application.RunFrame(0.02f);
Console.WriteLine(windows.First(w => w.activeSelf).name + " is open; MaxLevel " + GlobalInfo.getMaxLevel());

string Counters() { return string.Join("  ", scene.scores.Where(s => s.gameObject.activeSelf).Select(s => s.text)); }
