// Stand-in for the game's score server: answers POSTs to any path ending in updateleaderboard.php (form
// kodeimei, user, score: keeps that device's name and score) and checkleaderboard.php (form kodeimei:
// "user-score_" for every entry, highest score first, then the asking device's score), in memory.
// The game reaches it through HTTP_PROXY; proxied requests keep their own addresses.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.Create (args);
var scores = new Dictionary<string, (string user, int score)> ();

app.MapPost ("/{**path}", async (HttpContext context) => {
	var form = await context.Request.ReadFormAsync ();
	string path = context.Request.Path, device = form["kodeimei"];
	lock (scores) {
		if (path.EndsWith ("updateleaderboard.php")) {
			scores[device] = (form["user"], int.Parse (form["score"]));
			return Results.Text ("OK");
		}
		if (path.EndsWith ("checkleaderboard.php"))
			return Results.Text (string.Concat (scores.Values.OrderByDescending (e => e.score).Select (e => e.user + "-" + e.score + "_"))
				+ scores.GetValueOrDefault (device).score);
		return Results.NotFound ();
	}
});

app.Run ();
