// Plays the engine's part: builds the scene that Unity would load, runs its frames and prints what happened.
// dotnet run --project example -- [distance] [seconds]
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;

// With no arguments the enemies start 45 m out and 10 s are run; the invariant culture makes
// "45.5" parse the same on every machine.
float distance = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 45;
float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10;

var player = new GameObject("player").AddComponent<FPSPlayer>();
player.painFadeObj = new GameObject("pain overlay");
player.painFadeObj.SetActive(false);
new GameObject("GameManager").AddComponent<GameManager>();

Type[] kinds =
{
    typeof(CivilController), typeof(CivilController1), typeof(CivilController2),
    typeof(CivilController3), typeof(CivilController4), typeof(CivilController5), typeof(death),
};
var enemies = new GameObject[kinds.Length];
for (int k = 0; k < kinds.Length; k++)
{
    // Spreads the seven bodies evenly on a circle round the player at the origin. For example, k =
    // 1 gives 2π/7, about 51.4 degrees, and every body starts distance metres away.
    var angle = 2 * MathF.PI * k / kinds.Length;
    var body = enemies[k] = new GameObject(kinds[k].Name);
    body.transform.position = new Vector3(MathF.Cos(angle), 0, MathF.Sin(angle)) * distance;
    // death moves with a NavMeshAgent and plays Animation clips, and it takes its target through
    // its player field instead of Target and speed.
    if (kinds[k] == typeof(death))
    {
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<Animation>();
        body.AddComponent<AudioSource>(); // hurt sound
        body.AddComponent<AudioSource>(); // death sound
        body.AddComponent<death>().player = player.transform;
        continue;
    }
    body.AddComponent<Animator>();
    body.AddComponent<Rigidbody>();
    dynamic enemy = body.AddComponent(kinds[k]);
    enemy.Target = player.transform;
    enemy.speed = 3f;
    // GetField gives null for a kind with no public field of that name, so only the kinds that
    // declare it get an effect object.
    kinds[k].GetField("attck")?.SetValue(enemy, new GameObject("attack effect"));
    kinds[k].GetField("attack2")?.SetValue(enemy, new GameObject("attack effect"));
}

Engine.Run(seconds);
Console.WriteLine($"After {seconds} s, with every enemy {distance} m from the player at the start:");
foreach (var body in enemies)
{
    // Civilians carry an Animator and death carries an Animation, so one of the two names the clip
    // that is playing.
    var playing = body.GetComponent<Animator>()?.playing ?? body.GetComponent<Animation>().playing;
    Console.WriteLine($"  {body.name,-16} {Vector3.Distance(body.transform.position, player.transform.position),6:0.0} m  {playing}");
}
Console.WriteLine($"Player hit points: {player.hitPoints}; level failed: {(Time.timeScale == 0 ? "yes" : "no")}");

// The weapon's part: the civilians die, and death takes damage until it dies.
foreach (var body in enemies)
{
    if (body.GetComponent<death>() is death enemy)
    {
        // Hits of 25 from death's starting 100 take four calls to reach 0.
        while (enemy.currentHealth > 0)
        {
            enemy.TakeDamage(25);
        }
    }
    else
    {
        ((dynamic)body.GetComponent<MonoBehaviour>()).dieeee();
    }
}
// 11 s is past the delays after which the tests expect a dead body to be removed.
Engine.Run(11);
Console.WriteLine("11 s after the weapon's hits:");
foreach (var body in enemies)
{
    Console.WriteLine($"  {body.name,-16} {(GameObject.Find(body.name) == null ? "gone" : "still there")}");
}
Console.WriteLine($"Cash: {PlayerPrefs.GetInt("Cash")}");
