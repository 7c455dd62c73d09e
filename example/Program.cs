using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the level: the start, the Play button, one shot for each pair of screen points given
// (three of its own with none), then the countdown and the loss screen once the bullets run out.
var points = args.Length >= 2
    ? Enumerable.Range(0, args.Length / 2).Select(i => new Vector2(float.Parse(args[2 * i], CultureInfo.InvariantCulture), float.Parse(args[2 * i + 1], CultureInfo.InvariantCulture)))
    : new[] { new Vector2(800, 300), new Vector2(900, 500), new Vector2(850, 420) };

var level = new Level();
level.Play();
int shot = 0;
foreach (Vector2 point in points)
    Console.WriteLine($"shot {++shot} at {point}: {level.Shoot(point)}");

var menu = level.Get<__ManMenu>(level.GameManObj);
if (level.Get<__ManBullets>(level.GameManObj).NumOfBullets > 0)
    return;
for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != "Level1"; i++)
    level.Step();
string offer = new[] { menu.BtnWatchAnAd, menu.BtnFacebookInvite, menu.BtnBuy10Bullets }.First(b => b.gameObject.activeSelf).gameObject.name;
Console.WriteLine($"countdown offer: {offer}; loss screen: high score {menu.TextHighscoreLoss.text}, level {menu.TextCurrentScoreLoss.text}; then {SceneManager.GetActiveScene().name}");
