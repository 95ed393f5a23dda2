/*
 * Draws the script's on-screen overlays: rows of timer, progress and collection bars in the
 * bottom-right corner, markers for world targets, and several multi-step full-screen messages (a
 * mission-name wall, midsized shards, a 3-2-1-GO countdown, and heist passed and failed walls).
 * Other code calls the bar methods every frame; each bar draws at 0.97 minus RenderQue and then
 * adds RenderQueRemove, so the next bar lands one row higher. The multi-step messages are state
 * machines: a caller sets a Show flag and puts the step index (Passed_Index, HeistPassedScreen or
 * MissionName_MissionStartswitch1) at 0, and onTick moves each one a step per tick until its last
 * step clears the flag and sets the index to -1. All state is static, so every instance shares it,
 * and the shard, mission-name shard and countdown also share Scale and ScaleTimer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;

namespace GTAO_Nano_Drone 
{
	/// <summary>
	/// A Script subclass, so the constructor's Tick handler runs once per script tick. Every field
	/// and almost every method is static, so the drawing helpers can be called from other scripts
	/// without an instance. Only the Tick subscription and the two small instance members belong to
	/// an object.
	/// </summary>
	internal class UI : Script
	{
		/// <summary>
		/// Heist title. onTick hands it to both the passed and the failed wall, and the passed
		/// wall's fallback shard puts it into scaleformDescription.
		/// </summary>
		public static string HeistName;

		/// <summary>
		/// Whole-number cash amount. The passed wall's incremental cash step counts up from 0 to
		/// this value.
		/// </summary>
		public static int HeistTake;

		/// <summary>
		/// Medal text. HeistCompleteScaleform upper-cases it and adds a coloured score row only for
		/// PLATINUM, GOLD, SILVER or BRONZE; any other text leaves the score table with no row.
		/// </summary>
		public static string HeistMedal;

		/// <summary>
		/// Second string of the passed wall's mission-result row, after the heist name.
		/// </summary>
		public static string HeistSubitle;

		public static int HeistTime;

		/// <summary>
		/// Vertical offset, in screen fractions, for the next bar row. Every bar method draws at
		/// its base y minus this value and then adds RenderQueRemove. Starting at 0, the first
		/// row's background sits at y 0.97, the second at 0.93 and the third at 0.89. Nothing in
		/// this class sets it back to zero except the constructor.
		/// </summary>
		public static float RenderQue = 0f;

		/// <summary>
		/// Row step. It equals the 0.04 height of each bar's black background, so stacked rows
		/// touch without overlapping.
		/// </summary>
		public static float RenderQueRemove = 0.04f;

		/// <summary>
		/// Left x of most bar labels. The _longText and _10_long variants subtract 0.035, which
		/// puts their labels at 0.825 so longer titles still fit. The collection bars use their own
		/// fixed 0.84.
		/// </summary>
		public static float DrawText_XCoord = 0.86f;

		/// <summary>
		/// The three heist-wall layer handles are requested once by field initializers when the
		/// type is first used. DeleteMissionPassScaleform, RequestMissionPassScaleform and step 1
		/// of each heist wall replace them later. The same three names are always requested in the
		/// order BG, FG, main.
		/// </summary>
		public static int HeistPassedScaleformSegment1 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });

		public static int HeistPassedScaleformSegment2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });

		public static int HeistPassedScaleformSegment3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });

		/// <summary>
		/// Step index shared by scaleformmsg, scaleformmMissionName and scaleformCountdown. -1
		/// means idle, and onTick only calls scaleformmsg while it is not -1. Set it to 0, along
		/// with the matching Show flag, to start a sequence.
		/// </summary>
		public static int Passed_Index = -1;

		public int HeistCompleteScaleformTimeout;

		/// <summary>
		/// Third string of the failed wall's mission-result row. It defaults to empty, so the row
		/// shows no reason unless a caller sets one.
		/// </summary>
		public static string HeistFailedReason = "";

		/// <summary>
		/// onTick passes this to scaleformmsg. Positive selects one pair of sounds and any other
		/// value selects the other. Both shard methods reset it to Positive when they finish, so a
		/// non-Positive sound has to be set again for each shard.
		/// </summary>
		public static UI.ScaleformSound ScaleformSoundID = UI.ScaleformSound.Positive;

		/// <summary>
		/// With Passed_Index not -1, this makes onTick run scaleformmsg. It is cleared by the last
		/// step of scaleformmsg and of scaleformCountdown.
		/// </summary>
		public static bool ShowScaleform;

		/// <summary>
		/// Runs HeistFailedScaleform from onTick while HeistPassedScreen is not -1. Only the failed
		/// wall's last step clears it.
		/// </summary>
		public static bool ShowHeistFailed;

		/// <summary>
		/// Runs HeistCompleteScaleform from onTick while HeistPassedScreen is not -1. Both heist
		/// walls clear it when they end, and the passed wall also clears it when it falls back to a
		/// shard.
		/// </summary>
		public static bool ShowHeistPassed;

		/// <summary>
		/// Handle of the single midsized-message or countdown movie in progress. It is overwritten
		/// at step 0 of each shared sequence, so two of those sequences cannot run at once.
		/// </summary>
		private static int Scale;

		/// <summary>
		/// Makes onTick run ShowMissionName each tick. DisplayMissionName sets it; step 4 of
		/// ShowMissionName and the last step of scaleformmMissionName clear it.
		/// </summary>
		public static bool ShowScaleformMissionName;

		/// <summary>
		/// Deadline, in Game.GameTime milliseconds, for the shard and countdown steps. Each step
		/// compares the current time against it, and later steps move it forward.
		/// </summary>
		private static int ScaleTimer;

		/// <summary>
		/// Incremented once each time a mission-name sequence reaches its final step. Nothing in
		/// this class reads it.
		/// </summary>
		public static int MissionName_CompletedCount = 0;

		/// <summary>
		/// Separate handles for the mission-name wall, so its steps do not disturb the heist-wall
		/// handles. Each step of ShowMissionName requests them again.
		/// </summary>
		public static int MissionName_MISSIONPASSED = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });

		public static int MissionName_MISSIONPASSED2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });

		public static int MissionName_MISSIONPASSED3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });

		/// <summary>
		/// Deadline in Game.GameTime milliseconds for steps 3 and 4 of ShowMissionName: 350 ms
		/// after the wall is built, then 5650 ms more.
		/// </summary>
		public static int MissionName_ShardTimer;

		/// <summary>
		/// When this is not null, it replaces the text argument in the wall's intro rows through
		/// the ?? operator. Left null, the description passed in is shown.
		/// </summary>
		public static string MissionName_MissionStartstring;

		/// <summary>
		/// Step index of ShowMissionName. DisplayMissionName sets it to 0, and the last step sets
		/// it to -1. A value of -1 or anything above 4 falls to the default case and does nothing.
		/// </summary>
		public static int MissionName_MissionStartswitch1 = 0;

		/// <summary>
		/// onTick passes this to scaleformmsg as COLOUR. Only its int value is used, pushed as the
		/// first parameter of SHARD_ANIM_OUT.
		/// </summary>
		public static UI.ScaleformColour ScaleformColor = UI.ScaleformColour.Green;

		/// <summary>
		/// Cleared by the countdown's last step together with ShowScaleform. Nothing in this class
		/// reads it.
		/// </summary>
		public static bool ShowCountdown;

		/// <summary>
		/// Read once, when the type is initialised, from two nested native calls. It fills the
		/// player columns of the heist score-table rows.
		/// </summary>
		public static string Player_Name = Function.Call<string>((Hash)7858190532816302584L, new InputArgument[] { Function.Call<int>((Hash)5730343094349521110L, new InputArgument[0]) });

		/// <summary>
		/// Deadline, in Game.GameTime milliseconds, for step 3 of the heist walls: 15000 ms after
		/// the passed wall is shown and 5000 ms after the failed one.
		/// </summary>
		public static int DisplayTimer;

		/// <summary>
		/// Step index shared by HeistCompleteScaleform and HeistFailedScaleform, with -1 meaning
		/// idle. Because it is shared, setting both heist flags would advance both methods through
		/// the same index on one tick.
		/// </summary>
		public static int HeistPassedScreen = -1;

		/// <summary>
		/// Each instance adds its own Tick handler. Creating a second instance would therefore step
		/// every state machine twice per tick and reset the shared RenderQue again.
		/// </summary>
		public UI()
		{
			UI.RenderQue = 0f;
			Tick += onTick;
		}

		/// <summary>
		/// Draws up to four corner sprites around a world position. The sprite coordinates are
		/// small offsets around 0,0, not screen positions, so they rely on the native call with Pos
		/// that comes before them. With size 0.017, corners sit at x ±0.0102 and y ±0.017, each
		/// 0.0255 square, and are rotated 0, 90, 270 and 180 degrees. When bHasLetter is true, the
		/// top-left corner is left out.
		/// </summary>
		public static unsafe void DrawBoxAroundTarget(Vector3 Pos, bool bHasLetter = false, int hudColour = 0)
		{
			Function.Call((Hash)7042254994863937538L, new InputArgument[] { 1 });
			Function.Call(unchecked((Hash)(-6196943244342266858L)), new InputArgument[] { Pos.X, Pos.Y, Pos.Z, false });
			float size = 0.017f;
			int red = 210;
			int green = 248;
			int blue = 250;
			int alpha = 255;
			// The colour locals are passed by address, so this call can overwrite the defaults
			// above before the sprites use them. The defaults are used only if the call leaves
			// them alone.
			Function.Call((Hash)8979211922652018191L, new InputArgument[] { 27, (void*)&red, (void*)&green, (void*)&blue, (void*)&alpha });
			if (!bHasLetter)
			{
				UI.DrawSprite("helicopterhud", "hud_corner", -size * 0.6f, -size, size * 1.5f, size * 1.5f, 0f, red, green, blue, alpha, true);
			}
			UI.DrawSprite("helicopterhud", "hud_corner", size * 0.6f, -size, size * 1.5f, size * 1.5f, 90f, red, green, blue, alpha, true);
			UI.DrawSprite("helicopterhud", "hud_corner", -size * 0.6f, size, size * 1.5f, size * 1.5f, 270f, red, green, blue, alpha, true);
			UI.DrawSprite("helicopterhud", "hud_corner", size * 0.6f, size, size * 1.5f, size * 1.5f, 180f, red, green, blue, alpha, true);
			// Placed after all four sprites so that it closes off the call with Pos at the start.
			// Any drawing after this method does not use the target's offsets.
			UI.ClearDrawOrigin();
		}

		/// <summary>
		/// Draws an edge arrow toward a target that is off screen. It does nothing without a
		/// rendering camera, and nothing when the position check reports the point as visible.
		/// Alpha comes from GetTargetAlpha, so the arrow fades from 1000 to 3500 units away.
		/// </summary>
		public static unsafe void DrawArrowAroundTarget(Vector3 Position)
		{
			if (UI.DoesCamExist(UI.GetRenderingCam()))
			{
				float screenX;
				float screenY;
				if (!UI.GetScreenCoordFromWorldCoord(Position, out screenX, out screenY))
				{
					int red = 210;
					int green = 248;
					int blue = 250;
					int alpha = 255;
					// As in DrawBoxAroundTarget, the colour locals go by address, so the call can
					// replace the default colour, here with a different index.
					Function.Call((Hash)8979211922652018191L, new InputArgument[] { 18, (void*)&red, (void*)&green, (void*)&blue, (void*)&alpha });
					Vector3 camCoord = UI.GetCamCoord(UI.GetRenderingCam());
					// The camera rotation is a fixed (-90, 0, 0) and is not read from the camera,
					// so the arrow angle depends only on positions.
					Vector3 camRotation = new Vector3(-90f, 0f, 0f);
					float flatDistance = new Vector3(camCoord.X, camCoord.Y, 0f).DistanceTo(new Vector3(Position.X, Position.Y, 0f));
					float heightDifference = Position.Z - camCoord.Z;
					float pitch;
					// When the target is straight above or below the camera, the flat distance is
					// 0. Pitch is then set to 0 so the height difference is never divided by zero.
					if (flatDistance > 0f)
					{
						pitch = Function.Call<float>(unchecked((Hash)(-6210048971549428125L)), new InputArgument[] { heightDifference / flatDistance });
					}
					else
					{
						pitch = 0f;
					}
					float heading = UI.GetHudHeadingFromCoords((Vector2)camCoord, (Vector2)Position);
					// Combines camera pitch, target pitch and the heading difference through
					// native trigonometric calls into one screen angle. heading is negated before
					// camRotation.Z is subtracted; with the fixed rotation, Z is 0.
					float angle = Function.Call<float>(unchecked((Hash)(-8563651892588944988L)), new InputArgument[] { Function.Call<float>(unchecked((Hash)(-3386793356200111204L)), new InputArgument[] { camRotation.X }) * Function.Call<float>((Hash)841539415165780831L, new InputArgument[] { pitch }) - Function.Call<float>((Hash)841539415165780831L, new InputArgument[] { camRotation.X }) * Function.Call<float>(unchecked((Hash)(-3386793356200111204L)), new InputArgument[] { pitch }) * Function.Call<float>(unchecked((Hash)(-3386793356200111204L)), new InputArgument[] { heading * -1f - camRotation.Z }), Function.Call<float>((Hash)841539415165780831L, new InputArgument[] { heading * -1f - camRotation.Z }) * Function.Call<float>(unchecked((Hash)(-3386793356200111204L)), new InputArgument[] { pitch }) });
					// Places the arrow 0.19 screen units from the centre (0.5, 0.5) along a
					// direction derived from angle, so it circles the middle of the screen. The
					// sprite is turned by angle minus 90 degrees.
					float arrowX = 0.5f - Function.Call<float>(unchecked((Hash)(-3386793356200111204L)), new InputArgument[] { angle }) * 0.19f;
					float arrowY = 0.5f - Function.Call<float>((Hash)841539415165780831L, new InputArgument[] { angle }) * 0.19f;
					float distance = Position.DistanceTo(camCoord);
					UI.DrawSprite("helicopterhud", "hudArrow", arrowX, arrowY, 0.02f, 0.04f, angle - 90f, red, green, blue, UI.GetTargetAlpha(distance), true);
					UI.SetTextCentre(true);
				}
			}
		}

		/// <summary>
		/// Forwards to the drawSprite2 overload that takes a rotation. The last parameter is not
		/// passed on.
		/// </summary>
		public static void DrawSprite(string textureDict, string textureName, float x, float y, float width, float height, float rotation, int r, int g, int b, int a, bool p13)
		{
			UI.drawSprite2(textureDict, textureName, x, y, width, height, rotation, r, g, b, a);
		}

		public static void ClearDrawOrigin()
		{
			Function.Call(unchecked((Hash)(-68854650431809617L)), new InputArgument[0]);
		}

		public static bool DoesCamExist(Camera cam)
		{
			return Function.Call<bool>(unchecked((Hash)(-6365501523852348146L)), new InputArgument[] { cam });
		}

		public static Camera GetRenderingCam()
		{
			return ScriptCameraDirector.RenderingCam;
		}

		/// <summary>
		/// The out values are read even when the call returns false. DrawArrowAroundTarget discards
		/// them in that case and uses only the bool.
		/// </summary>
		public static unsafe bool GetScreenCoordFromWorldCoord(Vector3 worldCoord, out float screenX, out float screenY)
		{
			OutputArgument outX = new OutputArgument();
			OutputArgument outY = new OutputArgument();
			bool onScreen = Function.Call<bool>((Hash)3812348786834502901L, new InputArgument[] { worldCoord.X, worldCoord.Y, worldCoord.Z, outX, outY });
			screenX = outX.GetResult<float>();
			screenY = outY.GetResult<float>();
			return onScreen;
		}

		/// <summary>
		/// Same native call as GetScreenCoordFromWorldCoord, but only the bool is returned and the
		/// screen coordinates are thrown away.
		/// </summary>
		public static unsafe bool IsPositionOnScreen(Vector3 worldCoord)
		{
			OutputArgument outX = new OutputArgument();
			OutputArgument outY = new OutputArgument();
			return Function.Call<bool>((Hash)3812348786834502901L, new InputArgument[] { worldCoord.X, worldCoord.Y, worldCoord.Z, outX, outY });
		}

		public static Vector3 GetCamCoord(Camera cam)
		{
			return Function.Call<Vector3>(unchecked((Hash)(-4989925752450652754L)), new InputArgument[] { cam });
		}

		/// <summary>
		/// Heading is in degrees from the +Y axis, since Atan2 is given deltaX first. When deltaY is
		/// zero, the result is fixed at -90 or 90 depending on the sign of deltaX.
		/// </summary>
		public static float GetHudHeadingFromCoords(Vector2 vOldCoords, Vector2 vNewCoords)
		{
			float heading;
			float deltaX = vNewCoords.X - vOldCoords.X;
			float deltaY = vNewCoords.Y - vOldCoords.Y;
			// Worked example: from (0,0) to (1,1) gives Atan2(1,1) = 45 degrees, and to (1,-1)
			// gives 135. If both deltas are zero, the else branch returns 90, because deltaX < 0
			// is false.
			if (deltaY != 0f)
			{
				heading = (float)(System.Math.Atan2(deltaX, deltaY) * 180.0 / System.Math.PI);
			}
			else
			{
				heading = (deltaX < 0f ? -90f : 90f);
			}
			return heading;
		}

		public static int GetTargetAlpha(float fDistance)
		{
			int alpha = 255;
			// The checks are inclusive: exactly 3500 gives 0 and exactly 1000 gives 255. Distances
			// below 1000, including negative values, keep the starting 255.
			if (fDistance >= 3500f)
			{
				alpha = 0;
			}
			else if (fDistance <= 1000f)
			{
				alpha = 255;
			}
			else
			{
				// In between, alpha is 255 times (1 minus (distance - 1000) / 2500), rounded, so it
				// falls evenly to 0 at 3500. For example, 2000 gives 255 × 0.6, which is 153, and
				// 3000 gives 255 × 0.2, which is 51.
				alpha = (int)System.Math.Round(alpha * (1f - (fDistance - 1000f) / 2500f));
			}
			return alpha;
		}

		public static void SetTextCentre(bool centre)
		{
			Function.Call(unchecked((Hash)(-4598371208749279093L)), new InputArgument[] { centre });
		}

		/// <summary>
		/// Quick exit when no overlay flag is set. Each handler also needs its own step index to be
		/// something other than -1, so a flag left on by itself does nothing.
		/// </summary>
		public void onTick(object sender, EventArgs e)
		{
			if (!UI.ShowScaleformMissionName && !UI.ShowHeistPassed && !UI.ShowScaleform && !UI.ShowHeistFailed)
			{
				return;
			}
			// Both heist walls share HeistPassedScreen. The passed wall is stepped before the
			// failed one within the same tick.
			if (UI.ShowHeistPassed && UI.HeistPassedScreen != -1)
			{
				UI.HeistCompleteScaleform(UI.HeistName, UI.HeistMedal, UI.HeistTake, UI.HeistSubitle, UI.HeistTime);
			}
			if (UI.ShowHeistFailed && UI.HeistPassedScreen != -1)
			{
				UI.HeistFailedScaleform(UI.HeistName);
			}
			// Only scaleformmsg is driven from here. scaleformmMissionName and scaleformCountdown
			// have to be called by other code.
			if (UI.ShowScaleform && UI.Passed_Index != -1)
			{
				UI.scaleformmsg(UI.ScaleformSoundID, UI.scaleformTitle, UI.scaleformDescription, UI.ScaleformColor);
			}
			if (!UI.ShowScaleformMissionName)
			{
				return;
			}
			// The wall type is CELEB_ plus the upper-cased title. DisplayMissionName sets the
			// title to "Mission", which gives "CELEB_MISSION". The wall colour is fixed to
			// HUD_COLOUR_BLACK, and the top text is empty.
			UI.ShowMissionName(UI.scaleformTitle, UI.scaleformDescription, string.Concat("CELEB_", UI.scaleformTitle.ToString().ToUpper()), "HUD_COLOUR_BLACK", "");
		}

		/// <summary>
		/// One timer row. Number is a duration in milliseconds, shown as minutes and seconds by
		/// drawTime. With RenderQue at 0, the background is at y 0.97, the label at 0.961 and the
		/// value at 0.952. The row then moves the queue up one step.
		/// </summary>
		public static void DrawTime(string Detail, int Number)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f);
			UI.drawText(Detail, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawTime(Number, 0.925f, 0.952f - UI.RenderQue, 0.48f, 255, 255, 255, false);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Same row layout as DrawTime, but the value is formatted by drawTimeSeconds and placed at
		/// x 0.92.
		/// </summary>
		public static void DrawTime_Seconds(string Detail, int Number)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f);
			UI.drawText(Detail, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawTimeSeconds(Number, 0.92f, 0.952f - UI.RenderQue, 0.48f, 255, 255, 255, false);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Same row layout, showing a plain integer through the drawNumber overload that takes a
		/// bool.
		/// </summary>
		public static void DrawLives(string Detail, int Number)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f);
			UI.drawText(Detail, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawNumber(Number, 0.92f, 0.952f - UI.RenderQue, 0.48f, 255, 255, 255, false);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Progress row. barperc is a fraction, where 1 fills the bar. A grey backing bar spans x
		/// 0.91–0.99. The coloured fill is centred at progressxcoord and is progresswidth wide, so
		/// its left edge stays at 0.91: 0.5 spans 0.91–0.95, and 1 covers the backing bar exactly.
		/// </summary>
		public static void DrawProgressBar(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Same as DrawProgressBar, with the label moved 0.035 to the left.
		/// </summary>
		public static void DrawProgressBar_longText(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord - 0.035f, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// DrawProgressBar with four marker sprites laid over it from "timerbar_lines", at the 20,
		/// 40, 60 and 80 textures. Being drawn last, they sit on top of the fill.
		/// </summary>
		public static void DrawProgressBar_WithLines(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker20_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker40_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker60_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker80_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// DrawProgressBar with the single LineMarker10_128 overlay. The _20 to _90 variants below
		/// differ only in which marker texture they draw.
		/// </summary>
		public static void DrawProgressBar_10(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker10_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Combines the long label offset of DrawProgressBar_longText with the 10 marker.
		/// </summary>
		public static void DrawProgressBar_10_long(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord - 0.035f, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker10_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// The 20 marker alone. DrawProgressBar_WithLines draws it together with the 40, 60 and 80
		/// markers.
		/// </summary>
		public static void DrawProgressBar_20(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker20_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// The 30 marker, which has no counterpart in DrawProgressBar_WithLines.
		/// </summary>
		public static void DrawProgressBar_30(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker30_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		public static void DrawProgressBar_40(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker40_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		public static void DrawProgressBar_50(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker50_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		public static void DrawProgressBar_60(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker60_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		public static void DrawProgressBar_70(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker70_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		public static void DrawProgressBar_80(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker80_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// The last marker variant. Like every row method, it advances RenderQue exactly once.
		/// </summary>
		public static void DrawProgressBar_90(string Title, float barperc, int R, int B, int G, int A)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f, 255, 255, 255, 210);
			UI.drawSprite2("timerbars", "damagebarfill_128", 0.95f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 60, 60, 60, 130);
			UI.drawSprite2("timerbars", "damagebarfill_128", UI.progressxcoord(barperc), 0.97f - UI.RenderQue, UI.progresswidth(barperc), 0.03f, R, G, B, A);
			UI.drawText(Title, UI.DrawText_XCoord, 0.961f - UI.RenderQue, 0.3f, 255, 255, 255);
			UI.drawSprite2("timerbar_lines", "LineMarker90_128", 0.94f, 0.97f - UI.RenderQue, 0.08f, 0.03f, 0, 0, 0, 255);
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Draws up to eight circles after the label. Slot i, counted from 1, is drawn in
		/// CompletedColor when Count is at least i and in white otherwise. For Max 3 and Count 2,
		/// slots at x 0.91 and 0.92 are coloured and the one at 0.93 is white. Max above 8 still
		/// draws only 8, and Max below 1 draws only the label.
		/// </summary>
		public static void DrawCollectItemBar_Count(int Count, int Max, string Text, Vector2 TextOffset, Color CompletedColor)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f);
			UI.drawText(Text, 0.84f, 0.959f - UI.RenderQue, 0.3f, 255, 255, 255);
			if (Max >= 1)
			{
				if (Count < 1)
				{
					// Every circle gets the same offset of (0.04, 0), so slot 1 (ball8, base x
					// 0.87) lands at 0.91 and slot 8 (ball, base 0.94) at 0.98.
					UI.ball8(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball8(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 2)
			{
				if (Count < 2)
				{
					UI.ball7(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball7(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 3)
			{
				if (Count < 3)
				{
					UI.ball6(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball6(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 4)
			{
				if (Count < 4)
				{
					UI.ball5(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball5(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 5)
			{
				if (Count < 5)
				{
					UI.ball4(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball4(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 6)
			{
				if (Count < 6)
				{
					UI.ball3(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball3(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 7)
			{
				if (Count < 7)
				{
					UI.ball2(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball2(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Max >= 8)
			{
				if (Count < 8)
				{
					UI.ball(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Same layout as DrawCollectItemBar_Count, but each slot's colour comes from the matching
		/// list entry. Entries past the eighth are ignored, and an empty list draws only the label.
		/// </summary>
		public static void DrawCollectItemBar(List<bool> Items, string Text, Vector2 TextOffset, Color CompletedColor)
		{
			UI.drawSprite2("timerbars", "all_black_bg", 0.89f, 0.97f - UI.RenderQue, 0.21f, 0.04f);
			UI.drawText(Text, 0.84f, 0.959f - UI.RenderQue, 0.3f, 255, 255, 255);
			if (Items.Count >= 1)
			{
				if (!Items[0])
				{
					UI.ball8(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball8(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 2)
			{
				if (!Items[1])
				{
					UI.ball7(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball7(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 3)
			{
				if (!Items[2])
				{
					UI.ball6(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball6(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 4)
			{
				if (!Items[3])
				{
					UI.ball5(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball5(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 5)
			{
				if (!Items[4])
				{
					UI.ball4(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball4(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 6)
			{
				if (!Items[5])
				{
					UI.ball3(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball3(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 7)
			{
				if (!Items[6])
				{
					UI.ball2(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball2(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			if (Items.Count >= 8)
			{
				if (!Items[7])
				{
					UI.ball(System.Drawing.Color.White, new Vector2(0.04f, 0f), UI.RenderQue);
				}
				else
				{
					UI.ball(CompletedColor, new Vector2(0.04f, 0f), UI.RenderQue);
				}
			}
			UI.RenderQue = UI.RenderQue + UI.RenderQueRemove;
		}

		/// <summary>
		/// Each ball helper draws the "circle_checkpoints_outline" texture at its own base x (ball8
		/// 0.87 up to ball 0.94, in steps of 0.01) plus Offset, at alpha 180. When the native check
		/// on "timerbars" returns false, nothing is drawn; the final call with the dictionary name
		/// is made instead, and a later frame can draw the circle.
		/// </summary>
		private static void ball2(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.93f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// The eighth and rightmost slot, at base x 0.94, which puts it at 0.98 with the usual
		/// offset.
		/// </summary>
		private static void ball(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.94f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Sixth slot from the right, base x 0.92. It is used for the third item.
		/// </summary>
		private static void ball3(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.92f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Base x 0.91, used for the fourth item.
		/// </summary>
		private static void ball4(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.91f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Base x 0.90, used for the fifth item.
		/// </summary>
		private static void ball5(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.9f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Base x 0.89, used for the sixth item.
		/// </summary>
		private static void ball6(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.89f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Base x 0.88, used for the seventh item.
		/// </summary>
		private static void ball7(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.88f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Base x 0.87, the leftmost circle, used for the first item. Because the slots count from
		/// the left, the bar fills left to right as items are completed.
		/// </summary>
		private static void ball8(Color color, Vector2 Offset, float YAdd)
		{
			float x = 0.87f;
			float y = 0.97f - YAdd;
			Vector3 textureResolution = Function.Call<Vector3>((Hash)3851544041993800721L, new InputArgument[] { "timerbars", "circle_checkpoints_outline" });
			float width = 0.01f;
			float height = 0.02f;
			float rotation = 0f;
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { "timerbars" }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { "timerbars", "circle_checkpoints_outline", x + Offset.X, y + Offset.Y, width, height, rotation, color.R, color.G, color.B, 180 });
				return;
			}
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { "timerbars", false });
		}

		/// <summary>
		/// Ignores the visibility result and always returns the two out values, so a point that is
		/// not visible still produces a Vector2.
		/// </summary>
		public static unsafe Vector2 World3DToScreen2d(Vector3 pos)
		{
			OutputArgument outX = new OutputArgument();
			OutputArgument outY = new OutputArgument();
			Function.Call<bool>((Hash)3812348786834502901L, new InputArgument[] { pos.X, pos.Y, pos.Z, outX, outY });
			return new Vector2(outX.GetResult<float>(), outY.GetResult<float>());
		}

		/// <summary>
		/// Makes the dictionary call before the check on every draw. The sprite is drawn only once
		/// the check returns true, so the first frames after a new dictionary is used can draw
		/// nothing. Rotation is fixed at 0.
		/// </summary>
		public static void drawSprite2(string textureDict, string textureName, float screenX, float screenY, float width, float height, int r, int g, int b, int alpha)
		{
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { textureDict, false });
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { textureDict }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { textureDict, textureName, screenX, screenY, width, height, 0, r, g, b, alpha, false });
			}
		}

		/// <summary>
		/// Same as the overload above, with a caller-supplied rotation. DrawSprite uses this
		/// overload for the target markers.
		/// </summary>
		public static void drawSprite2(string textureDict, string textureName, float screenX, float screenY, float width, float height, float rotation, int r, int g, int b, int alpha)
		{
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { textureDict, false });
			if (Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { textureDict }))
			{
				Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { textureDict, textureName, screenX, screenY, width, height, rotation, r, g, b, alpha, false });
			}
		}

		/// <summary>
		/// White at alpha 200, with no rotation. The timer and collection rows use it for their
		/// black backgrounds.
		/// </summary>
		public static void drawSprite2(string textureDict, string textureName, float screenX, float screenY, float width, float height)
		{
			Function.Call(unchecked((Hash)(-2332038263791780395L)), new InputArgument[] { textureDict, false });
			if (!Function.Call<bool>((Hash)91750494399812324L, new InputArgument[] { textureDict }))
			{
				return;
			}
			Function.Call(unchecked((Hash)(-1729472009930024816L)), new InputArgument[] { textureDict, textureName, screenX, screenY, width, height, 0, 255, 255, 255, 200, false });
		}

		/// <summary>
		/// The number is passed to two separate native calls, the second with an extra 1. It is
		/// then drawn in the given colour at full alpha, at the given scale. The two overloads
		/// differ only in the format string given to the first call: "ESDOLLA" here and "string" in
		/// the other.
		/// </summary>
		public static void drawNumber(int number, float x, float y, float scale, int r, int g, int b)
		{
			Function.Call((Hash)2736978246810207435L, new InputArgument[] { "ESDOLLA" });
			Function.Call((Hash)267125040633950652L, new InputArgument[] { number });
			Function.Call((Hash)1030326645201738948L, new InputArgument[] { number, 1 });
			Function.Call(unchecked((Hash)(-4725643803099155390L)), new InputArgument[] { r, g, b, 255 });
			Function.Call((Hash)560759698880214217L, new InputArgument[] { 0f, scale });
			Function.Call(unchecked((Hash)(-3674552073055540649L)), new InputArgument[] { x, y, 0.1 });
		}

		public static void drawNumber(int number, float x, float y, float scale, int r, int g, int b, bool unk)
		{
			Function.Call((Hash)2736978246810207435L, new InputArgument[] { "string" });
			Function.Call((Hash)267125040633950652L, new InputArgument[] { number });
			Function.Call((Hash)1030326645201738948L, new InputArgument[] { number, 1 });
			Function.Call(unchecked((Hash)(-4725643803099155390L)), new InputArgument[] { r, g, b, 255 });
			Function.Call((Hash)560759698880214217L, new InputArgument[] { 0f, scale });
			Function.Call(unchecked((Hash)(-3674552073055540649L)), new InputArgument[] { x, y, 0.1 });
		}

		/// <summary>
		/// Formats milliseconds as minutes.seconds, padding seconds below 10 with a zero: 65000
		/// gives "1.05" and 125000 gives "2.05". TimeSpan.Minutes only runs 0–59, so hours are
		/// dropped: 3,725,000 ms (1 h 2 min 5 s) shows "2.05".
		/// </summary>
		public static void drawTime(int milliseconds, float x, float y, float scale, int r, int g, int b, bool unk)
		{
			TimeSpan time = TimeSpan.FromMilliseconds(milliseconds);
			string text = string.Concat(time.Minutes.ToString(), ".", time.Seconds.ToString());
			if (time.Seconds < 10)
			{
				text = string.Concat(time.Minutes.ToString(), ".0", time.Seconds.ToString());
			}
			Function.Call((Hash)2736978246810207435L, new InputArgument[] { "STRING" });
			Function.Call((Hash)7789129354908300458L, new InputArgument[] { text });
			Function.Call(unchecked((Hash)(-4725643803099155390L)), new InputArgument[] { r, g, b, 255 });
			Function.Call((Hash)560759698880214217L, new InputArgument[] { 0f, scale });
			Function.Call(unchecked((Hash)(-3674552073055540649L)), new InputArgument[] { x, y, 0.1 });
		}

		/// <summary>
		/// Formats milliseconds as seconds.milliseconds from TimeSpan parts: 12345 gives "12.345".
		/// Minutes are dropped, so 65000 shows "5.0". No padding is added to either part.
		/// </summary>
		public static void drawTimeSeconds(int milliseconds, float x, float y, float scale, int r, int g, int b, bool unk)
		{
			TimeSpan time = TimeSpan.FromMilliseconds(milliseconds);
			string text = string.Concat(time.Seconds.ToString(), ".", time.Milliseconds.ToString());
			Function.Call((Hash)2736978246810207435L, new InputArgument[] { "STRING" });
			Function.Call((Hash)7789129354908300458L, new InputArgument[] { text });
			Function.Call(unchecked((Hash)(-4725643803099155390L)), new InputArgument[] { r, g, b, 255 });
			Function.Call((Hash)560759698880214217L, new InputArgument[] { 0f, scale });
			Function.Call(unchecked((Hash)(-3674552073055540649L)), new InputArgument[] { x, y, 0.1 });
		}

		/// <summary>
		/// The fill is 0.08 wide when full, matching the grey backing bar. For example, 0.25 gives
		/// 0.02.
		/// </summary>
		private static float progresswidth(float percent)
		{
			return 0.08f * percent;
		}

		/// <summary>
		/// Moves the fill's centre right by half its width, keeping its left edge at 0.91. For
		/// example, 0.25 gives a centre of 0.92 and a span of 0.91–0.93.
		/// </summary>
		private static float progressxcoord(float percent)
		{
			return 0.91f + 0.04f * percent;
		}

		/// <summary>
		/// Draws text as a single "STRING" component at full alpha, at the given scale. The label
		/// of every bar row goes through here.
		/// </summary>
		public static void drawText(string text, float x, float y, float scale, int r, int g, int b)
		{
			Function.Call((Hash)2736978246810207435L, new InputArgument[] { "STRING" });
			Function.Call((Hash)7789129354908300458L, new InputArgument[] { text });
			Function.Call(unchecked((Hash)(-4725643803099155390L)), new InputArgument[] { r, g, b, 255 });
			Function.Call((Hash)560759698880214217L, new InputArgument[] { 0f, scale });
			Function.Call(unchecked((Hash)(-3674552073055540649L)), new InputArgument[] { x, y, 0.1 });
		}

		/// <summary>
		/// Each handle is copied to a local and passed by address, so the native call can write to
		/// the local without touching the field. The field is then zeroed. Script.Yield waits for
		/// the next frame before the three movies are requested again, so the fields end up holding
		/// new handles, not 0.
		/// </summary>
		public static unsafe void DeleteMissionPassScaleform()
		{
			int handle = UI.HeistPassedScaleformSegment1;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.HeistPassedScaleformSegment1 = 0;
			handle = UI.HeistPassedScaleformSegment2;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.HeistPassedScaleformSegment2 = 0;
			handle = UI.HeistPassedScaleformSegment3;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.HeistPassedScaleformSegment3 = 0;
			Script.Yield();
			UI.HeistPassedScaleformSegment1 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
			UI.HeistPassedScaleformSegment2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
			UI.HeistPassedScaleformSegment3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
		}

		public void ReturnOutofScalefrom()
		{
		}

		/// <summary>
		/// Title shared by the shard and the mission-name wall. DisplayMissionName and the passed
		/// wall's fallback path set it, and onTick reads it.
		/// </summary>
		public static string scaleformTitle { get; set; }

		/// <summary>
		/// Description shared with scaleformTitle. DisplayMissionName puts the mission name here,
		/// and the heist fallback puts the player name plus the heist name here.
		/// </summary>
		public static string scaleformDescription { get; set; }

		/// <summary>
		/// Starts the mission-name sequence. It makes one native call with a name string, sets the
		/// title to "Mission" and the description to Name, and sets the step to 0, after which
		/// onTick calls ShowMissionName each tick. The colour and sound fields are reset to Green
		/// and Positive.
		/// </summary>
		public static void DisplayMissionName(string Name)
		{
			Function.Call((Hash)8101227722246563600L, new InputArgument[] { "MP_MC_START_HEIST_4" });
			UI.scaleformDescription = Name;
			UI.scaleformTitle = "Mission";
			UI.ScaleformColor = UI.ScaleformColour.Green;
			UI.ShowScaleformMissionName = true;
			UI.MissionName_MissionStartswitch1 = 0;
			UI.ScaleformSoundID = UI.ScaleformSound.Positive;
		}

		/// <summary>
		/// Steps through building and showing a wall on three layers. Steps 0 and 1 hide the HUD
		/// and radar and request the movies again; every request yields a frame. Step 2 sends the
		/// wall calls and sets a 350 ms deadline. Step 3 draws until the deadline, then makes a
		/// sound call and waits 5650 ms more. Step 4 draws until that deadline, then restores the
		/// HUD and ends. In total, the wall is on screen about 6000 ms after step 2.
		/// </summary>
		public static void ShowMissionName(string header, string text, string walltype, string wallcolour, string uptoptext)
		{
			switch (UI.MissionName_MissionStartswitch1)
			{
				case 0:
				{
					Function.Call(unchecked((Hash)(-6473562613796048854L)), new InputArgument[] { false });
					Function.Call(unchecked((Hash)(-6851178707428514157L)), new InputArgument[] { false });
					UI.MissionName_RequestMissionPassScaleform();
					// Deleting right after requesting gives fresh handles, because the delete
					// method requests all three movies again after its Yield.
					UI.MissionName_DeleteMissionPassScaleform();
					UI.MissionName_MissionStartswitch1 = 1;
					break;
				}
				case 1:
				{
					UI.MissionName_RequestMissionPassScaleform();
					UI.HudandRadar(false, false);
					UI.MissionName_MissionStartswitch1 = 2;
					break;
				}
				case 2:
				{
					UI.MissionName_RequestMissionPassScaleform();
					// Each wall call goes to all three layers in the same order: the method name,
					// string components pushed as "STRING" entries, then the closing call. Every
					// call passes "intro" first, the same way the heist walls pass "CELEB_HEIST",
					// so the calls on each layer build one wall.
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED, "CLEANUP" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED2, "CLEANUP" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED3, "CLEANUP" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED, "CREATE_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { wallcolour });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED2, "CREATE_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { wallcolour });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED3, "CREATE_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { wallcolour });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					// The intro row takes the wall type, the description (or
					// MissionName_MissionStartstring when set), and uptoptext pushed twice, in
					// that order.
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED, "ADD_INTRO_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { walltype });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { UI.MissionName_MissionStartstring ?? text });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED2, "ADD_INTRO_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { walltype });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { UI.MissionName_MissionStartstring ?? text });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED3, "ADD_INTRO_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { walltype });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { UI.MissionName_MissionStartstring ?? text });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { uptoptext });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED, "ADD_BACKGROUND_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					// The background call pushes two integers where other calls push strings. The
					// same pair is sent to all three layers.
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 75 });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 1065353216 });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED2, "ADD_BACKGROUND_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 75 });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 1065353216 });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED3, "ADD_BACKGROUND_TO_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 75 });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { 1065353216 });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED, "SHOW_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED2, "SHOW_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.MissionName_MISSIONPASSED3, "SHOW_STAT_WALL" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { "intro" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					// Drawing starts in step 3. This deadline holds the sound call back for 350 ms
					// after the wall is shown.
					UI.MissionName_ShardTimer = Game.GameTime + 350;
					UI.MissionName_MissionStartswitch1 = 3;
					break;
				}
				case 3:
				{
					// MissionName_MissionCelebrate has to run on every tick of steps 3 and 4 for
					// the wall to stay on screen; an early return still draws first.
					UI.MissionName_MissionCelebrate(UI.MissionName_MISSIONPASSED, UI.MissionName_MISSIONPASSED2, UI.MissionName_MISSIONPASSED3);
					if (Game.GameTime <= UI.MissionName_ShardTimer)
					{
						return;
					}
					Function.Call((Hash)7477453855356397301L, new InputArgument[] { -1, "Mission_Pass_Notify", "DLC_HEISTS_GENERAL_FRONTEND_SOUNDS", true });
					UI.MissionName_ShardTimer = Game.GameTime + 5650;
					UI.MissionName_MissionStartswitch1 = 4;
					break;
				}
				case 4:
				{
					UI.MissionName_MissionCelebrate(UI.MissionName_MISSIONPASSED, UI.MissionName_MISSIONPASSED2, UI.MissionName_MISSIONPASSED3);
					if (Game.GameTime <= UI.MissionName_ShardTimer)
					{
						return;
					}
					UI.MissionName_CompletedCount++;
					// Finishing up: three native calls, HUD and radar back on, the timer cleared,
					// and the step set to -1 so any later call falls to the default case.
					Function.Call(unchecked((Hash)(-4309911509588185741L)), new InputArgument[] { false });
					Function.Call((Hash)1864505033887250523L, new InputArgument[] { false });
					Function.Call(unchecked((Hash)(-4563742946046569651L)), new InputArgument[0]);
					UI.HudandRadar(true, true);
					UI.MissionName_ShardTimer = 0;
					UI.MissionName_MissionStartswitch1 = -1;
					UI.ShowScaleformMissionName = false;
					// These two calls repeat what HudandRadar(true, true) just did, mirroring the
					// two false calls at the start of step 0.
					Function.Call(unchecked((Hash)(-6473562613796048854L)), new InputArgument[] { true });
					Function.Call(unchecked((Hash)(-6851178707428514157L)), new InputArgument[] { true });
					break;
				}
				default:
				{
					return;
				}
			}
		}

		public static unsafe void scaleformmsg(UI.ScaleformSound Sound, string TITLE, string DESCRIPTION, UI.ScaleformColour COLOUR)
		{
			// This method, scaleformmMissionName and scaleformCountdown share Passed_Index, Scale
			// and ScaleTimer. Only one of them can be in progress at a time, or they overwrite each
			// other's handle and deadlines.
			switch (UI.Passed_Index)
			{
				// Step 0 asks for a new movie handle and sets a 300 ms minimum delay before the
				// text can be sent.
				case 0:
				{
					UI.Scale = Function.Call<int>((Hash)1296532278728670831L, new InputArgument[] { "MIDSIZED_MESSAGE" });
					UI.ScaleTimer = Game.GameTime + 300;
					UI.Passed_Index = 1;
					break;
				}
				case 1:
				{
					// State 0 set ScaleTimer 300 ms ahead, so the shard text is never sent earlier than
					// that. Until the movie reports loaded, this state repeats every tick without
					// advancing.
					if (Game.GameTime <= UI.ScaleTimer)
					{
						break;
					}
					if (Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						// This is the same call PlayAnimPostFX makes, run here with
						// "SuccessNeutral" for 8500 ms before the text goes to the movie.
						Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 8500, false });
						if (Sound != UI.ScaleformSound.Positive)
						{
							Function.Call((Hash)7477453855356397301L, new InputArgument[] { -1, "MP_Flash", "WastedSounds" });
						}
						else
						{
							Function.Call((Hash)7477453855356397301L, new InputArgument[] { -1, "SHOOTING_RANGE_ROUND_OVER", "HUD_AWARDS" });
							Function.Call(unchecked((Hash)(-5676599620247143319L)), new InputArgument[] { "MICHAEL_BIG_01" });
						}
						// The shard takes two "STRING" components, TITLE and then DESCRIPTION, and
						// stays drawn for 7500 ms from now.
						Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SHOW_SHARD_MIDSIZED_MESSAGE" });
						Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
						Function.Call((Hash)7789129354908300458L, new InputArgument[] { TITLE });
						Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
						Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
						Function.Call((Hash)7789129354908300458L, new InputArgument[] { DESCRIPTION });
						Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
						Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
						UI.ScaleTimer = Game.GameTime + 7500;
						UI.Passed_Index = 2;
					}
					break;
				}
				case 2:
				{
					if (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						break;
					}
					// Worked timeline with deadline D: up to D the shard is drawn. A tick between
					// D and D+100 sends SHARD_ANIM_OUT, with the colour and 0.33, and moves the
					// deadline back to D-100. Later ticks are then past the new deadline+100 and
					// keep drawing until D+1900, when the step moves to 3. The out animation is
					// only sent if a tick lands in that 100 ms window.
					if (Game.GameTime <= UI.ScaleTimer)
					{
						Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.Scale, 255, 255, 255, 255 });
					}
					else if (Game.GameTime >= UI.ScaleTimer + 100)
					{
						if (Game.GameTime >= UI.ScaleTimer + 2000)
						{
							UI.Passed_Index = 3;
							break;
						}
						Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.Scale, 255, 255, 255, 255 });
					}
					else
					{
						Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SHARD_ANIM_OUT" });
						Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { (int)COLOUR });
						Function.Call(unchecked((Hash)(-2983856120574135014L)), new InputArgument[] { 0.33f });
						Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
						UI.ScaleTimer = UI.ScaleTimer - 100;
					}
					break;
				}
				case 3:
				{
					// Same release pattern as DeleteMissionPassScaleform: the handle is copied to
					// a local and passed by address. Scale itself keeps its old value.
					int scale = UI.Scale;
					Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&scale });
					UI.ShowScaleform = false;
					UI.Passed_Index = -1;
					UI.ScaleformSoundID = UI.ScaleformSound.Positive;
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Same steps and timing as scaleformmsg, with three differences: it shows a notification
		/// at step 0, calls SHOW_COND_SHARD_MESSAGE, and at the end clears ShowScaleformMissionName
		/// rather than ShowScaleform. It shares Passed_Index, Scale and ScaleTimer, so it must not
		/// run alongside scaleformmsg or the countdown.
		/// </summary>
		public static unsafe void scaleformmMissionName(UI.ScaleformSound Sound, string TITLE, string DESCRIPTION, UI.ScaleformColour COLOUR)
		{
			switch (UI.Passed_Index)
			{
				case 0:
				{
					Notification.Show("scaleformmMissionName", false);
					UI.Scale = Function.Call<int>((Hash)1296532278728670831L, new InputArgument[] { "MIDSIZED_MESSAGE" });
					UI.ScaleTimer = Game.GameTime + 300;
					UI.Passed_Index = 1;
					break;
				}
				case 1:
				{
					if (Game.GameTime <= UI.ScaleTimer)
					{
						break;
					}
					if (Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 8500, false });
						if (Sound != UI.ScaleformSound.Positive)
						{
							Function.Call((Hash)7477453855356397301L, new InputArgument[] { -1, "MP_Flash", "WastedSounds" });
						}
						else
						{
							Function.Call((Hash)7477453855356397301L, new InputArgument[] { -1, "SHOOTING_RANGE_ROUND_OVER", "HUD_AWARDS" });
							Function.Call(unchecked((Hash)(-5676599620247143319L)), new InputArgument[] { "MICHAEL_BIG_01" });
						}
						Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SHOW_COND_SHARD_MESSAGE" });
						Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
						Function.Call((Hash)7789129354908300458L, new InputArgument[] { TITLE });
						Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
						Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
						Function.Call((Hash)7789129354908300458L, new InputArgument[] { DESCRIPTION });
						Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
						Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
						UI.ScaleTimer = Game.GameTime + 7500;
						UI.Passed_Index = 2;
					}
					break;
				}
				case 2:
				{
					if (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						break;
					}
					if (Game.GameTime <= UI.ScaleTimer)
					{
						Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.Scale, 255, 255, 255, 255 });
					}
					else if (Game.GameTime >= UI.ScaleTimer + 100)
					{
						if (Game.GameTime >= UI.ScaleTimer + 2000)
						{
							UI.Passed_Index = 3;
							break;
						}
						Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.Scale, 255, 255, 255, 255 });
					}
					else
					{
						// Same fade-out window as in scaleformmsg: the branch is taken only once,
						// because the deadline is moved back 100 ms.
						Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SHARD_ANIM_OUT" });
						Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { (int)COLOUR });
						Function.Call(unchecked((Hash)(-2983856120574135014L)), new InputArgument[] { 0.33f });
						Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
						UI.ScaleTimer = UI.ScaleTimer - 100;
					}
					break;
				}
				case 3:
				{
					int scale = UI.Scale;
					Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&scale });
					UI.ShowScaleformMissionName = false;
					UI.Passed_Index = -1;
					UI.ScaleformSoundID = UI.ScaleformSound.Positive;
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Draws the background and foreground layers together in one call, then the main layer on
		/// its own, all at full white and full alpha. Callers run it every tick while the wall is
		/// shown.
		/// </summary>
		public static void MissionName_MissionCelebrate(int background, int foreground, int main)
		{
			Function.Call(unchecked((Hash)(-3507319091994211099L)), new InputArgument[] { background, foreground, 255, 255, 255, 255 });
			Function.Call((Hash)1005998793517194209L, new InputArgument[] { main, 255, 255, 255, 255, 0 });
		}

		/// <summary>
		/// Yields a frame before requesting, so each call to this method costs at least one tick.
		/// Each request stores the newly returned handles in the mission-name fields.
		/// </summary>
		public static void MissionName_RequestMissionPassScaleform()
		{
			Script.Yield();
			UI.MissionName_MISSIONPASSED = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
			UI.MissionName_MISSIONPASSED2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
			UI.MissionName_MISSIONPASSED3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
		}

		/// <summary>
		/// Same release-then-request pattern as DeleteMissionPassScaleform, applied to the
		/// mission-name handles. The heist handles are not touched.
		/// </summary>
		private static unsafe void MissionName_DeleteMissionPassScaleform()
		{
			int handle = UI.MissionName_MISSIONPASSED;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.MissionName_MISSIONPASSED = 0;
			handle = UI.MissionName_MISSIONPASSED2;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.MissionName_MISSIONPASSED2 = 0;
			handle = UI.MissionName_MISSIONPASSED3;
			Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&handle });
			UI.MissionName_MISSIONPASSED3 = 0;
			Script.Yield();
			UI.MissionName_MISSIONPASSED = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
			UI.MissionName_MISSIONPASSED2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
			UI.MissionName_MISSIONPASSED3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
		}

		/// <summary>
		/// Passes the two flags to two native calls. Step 0 of ShowMissionName makes the same two
		/// calls directly with false.
		/// </summary>
		public static void HudandRadar(bool Hud, bool Radar)
		{
			Function.Call(unchecked((Hash)(-6473562613796048854L)), new InputArgument[] { Hud });
			Function.Call(unchecked((Hash)(-6851178707428514157L)), new InputArgument[] { Radar });
		}

		/// <summary>
		/// Runs 3, 2, 1, GO, with each number 1000 ms apart and GO kept for 4000 ms. It shares
		/// Passed_Index, Scale and ScaleTimer with the shard messages.
		/// </summary>
		public static unsafe void scaleformCountdown(UI.ScaleformSound Sound, string TITLE, UI.ScaleformColour COLOUR)
		{
			string countdownSound = "3_2_1";
			string goSound = "GO";
			string soundSet = "HUD_MINI_GAME_SOUNDSET";
			int red;
			int green;
			int blue;
			int alpha;
			// The colour is refilled by address on every call, before the step switch. It applies
			// only to the number and GO messages sent this tick.
			Function.Call((Hash)8979211922652018191L, new InputArgument[] { 18, (void*)&red, (void*)&green, (void*)&blue, (void*)&alpha });
			switch (UI.Passed_Index)
			{
				case 0:
				{
					// Step 0 asks for the countdown movie and makes the same call
					// HeistCompleteScaleform makes with "HUD_321_GO". No deadline is set here.
					UI.Scale = Function.Call<int>((Hash)1296532278728670831L, new InputArgument[] { "COUNTDOWN" });
					Function.Call((Hash)3423943577717663365L, new InputArgument[] { "HUD_321_GO", false, -1 });
					UI.Passed_Index = 1;
					break;
				}
				case 1:
				{
					// State 0 does not set ScaleTimer, so the first number waits on whatever deadline
					// an earlier sequence left behind.
					if (Game.GameTime <= UI.ScaleTimer)
					{
						break;
					}
					if (Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 8500, false });
						Function.Call((Hash)7477453855356397301L, new InputArgument[] { 1, countdownSound, soundSet, true });
						Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SET_MESSAGE" });
						Function.Call((Hash)4160189315227336364L, new InputArgument[] { -1 });
						Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "NUMBER" });
						// The displayed number is the result of a native call given 3; later steps
						// give 2 and then 1. The three integers that follow are the colour read at
						// the top of the method.
						Function.Call((Hash)267125040633950652L, new InputArgument[] { Function.Call<int>(unchecked((Hash)(-1093500797126750329L)), new InputArgument[] { 3 }) });
						Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
						Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { red });
						Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { green });
						Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { blue });
						Function.Call(unchecked((Hash)(-4214202967555918760L)), new InputArgument[] { true });
						Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
						// Each number is shown for at least 1000 ms. The next step also waits for
						// the load check before sending its message.
						UI.ScaleTimer = Game.GameTime + 1000;
						UI.Passed_Index = 2;
					}
					break;
				}
				case 2:
				{
					if (Game.GameTime <= UI.ScaleTimer || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }) || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						break;
					}
					Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 8500, false });
					Function.Call((Hash)7477453855356397301L, new InputArgument[] { 1, countdownSound, soundSet, true });
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SET_MESSAGE" });
					Function.Call((Hash)4160189315227336364L, new InputArgument[] { -1 });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "NUMBER" });
					Function.Call((Hash)267125040633950652L, new InputArgument[] { Function.Call<int>(unchecked((Hash)(-1093500797126750329L)), new InputArgument[] { 2 }) });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { red });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { green });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { blue });
					Function.Call(unchecked((Hash)(-4214202967555918760L)), new InputArgument[] { true });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					UI.ScaleTimer = Game.GameTime + 1000;
					UI.Passed_Index = 3;
					break;
				}
				case 3:
				{
					if (Game.GameTime <= UI.ScaleTimer || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }) || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						break;
					}
					Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 8500, false });
					Function.Call((Hash)7477453855356397301L, new InputArgument[] { 1, countdownSound, soundSet, true });
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SET_MESSAGE" });
					Function.Call((Hash)4160189315227336364L, new InputArgument[] { -1 });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "NUMBER" });
					Function.Call((Hash)267125040633950652L, new InputArgument[] { Function.Call<int>(unchecked((Hash)(-1093500797126750329L)), new InputArgument[] { 1 }) });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { red });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { green });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { blue });
					Function.Call(unchecked((Hash)(-4214202967555918760L)), new InputArgument[] { true });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					UI.ScaleTimer = Game.GameTime + 1000;
					UI.Passed_Index = 4;
					break;
				}
				case 4:
				{
					if (Game.GameTime <= UI.ScaleTimer || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }) || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.Scale }))
					{
						break;
					}
					// GO uses "CNTDWN_GO" as the text-component type, not "NUMBER", and runs the
					// postfx for 1500 ms, not 8500. It stays up for 4000 ms before release.
					Function.Call((Hash)2451857716230485796L, new InputArgument[] { "SuccessNeutral", 1500, false });
					Function.Call((Hash)7477453855356397301L, new InputArgument[] { 1, goSound, soundSet, true });
					Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { UI.Scale, "SET_MESSAGE" });
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "CNTDWN_GO" });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { red });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { green });
					Function.Call(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { blue });
					Function.Call(unchecked((Hash)(-4214202967555918760L)), new InputArgument[] { true });
					Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
					UI.ScaleTimer = Game.GameTime + 4000;
					UI.Passed_Index = 5;
					break;
				}
				case 5:
				{
					// After the GO time passes, the movie is released through a local copy of the
					// handle, and both flags and the index are reset together.
					if (Game.GameTime > UI.ScaleTimer)
					{
						int scale = UI.Scale;
						Function.Call((Hash)2095068147598518289L, new InputArgument[] { (void*)&scale });
						UI.ShowScaleform = false;
						UI.ShowCountdown = false;
						UI.Passed_Index = -1;
					}
					break;
				}
				default:
				{
					break;
				}
			}
			// The draw after the switch runs on every call, including when Passed_Index is -1,
			// using whatever handle Scale holds. It is skipped only when Scale is -1.
			if (UI.Scale == -1)
			{
				return;
			}
			Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.Scale, 255, 255, 255, 255 });
		}

		/// <summary>
		/// Builds the passed wall across four steps: 0 goes straight to 1; 1 prepares audio, HUD
		/// and movies; 2 sends every wall call in one tick; 3 draws for 15000 ms and then restores
		/// everything. The parameters are the fields onTick passes in, and Medal is upper-cased
		/// locally. Each call also draws the current step number as text at (0.1, 0.1).
		/// </summary>
		public static void HeistCompleteScaleform(string HeistName, string Medal, int take, string MissionSubtitle, int Missiontime)
		{
			UI.drawText(string.Concat("HeistCompleteScaleform ", UI.HeistPassedScreen.ToString()), 0.1f, 0.1f, 0.3f, 255, 255, 255);
			switch (UI.HeistPassedScreen)
			{
				case 0:
				{
					UI.HeistPassedScreen = 1;
					break;
				}
				case 1:
				{
					// Player control stays off from here until state 3 times out, or the wall is
					// abandoned below, and restores it.
					Game.Player.CanControlCharacter = false;
					Audio.SetAudioFlag(AudioFlags.LoadMPData, true);
					// DeleteMissionPassScaleform yields a frame, and so does the Yield below. Both
					// happen before the three requests, so step 1 takes several frames.
					UI.DeleteMissionPassScaleform();
					Function.Call((Hash)88524962657658098L, new InputArgument[] { "CREATOR_SCENES_AMBIENCE" });
					Function.Call((Hash)88524962657658098L, new InputArgument[] { "MP_LEADERBOARD_SCENE" });
					// The call naming "HUD_321_GO" is made again with the same arguments used at
					// step 0 of the countdown, after the other call naming it.
					Function.Call((Hash)8641588576275202416L, new InputArgument[] { "HUD_321_GO" });
					Function.Call((Hash)3423943577717663365L, new InputArgument[] { "HUD_321_GO", false, -1 });
					UI.HudandRadar(false, false);
					Script.Yield();
					UI.HeistPassedScaleformSegment1 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
					UI.HeistPassedScaleformSegment2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
					UI.HeistPassedScaleformSegment3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
					// If any of the three movies is not loaded straight after the request, the
					// full wall is abandoned. Control, HUD and radar are given back, a midsized
					// "Heist Passed" shard is queued instead, and the state goes to -1.
					if (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment1 }) || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment2 }) || !Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment3 }))
					{
						UI.HeistPassedScreen = -1;
						UI.ShowHeistPassed = false;
						Game.Player.CanControlCharacter = true;
						Audio.SetAudioFlag(AudioFlags.LoadMPData, true);
						UI.DeleteMissionPassScaleform();
						Function.Call((Hash)88524962657658098L, new InputArgument[] { "CREATOR_SCENES_AMBIENCE" });
						Function.Call((Hash)88524962657658098L, new InputArgument[] { "MP_LEADERBOARD_SCENE" });
						Function.Call((Hash)8641588576275202416L, new InputArgument[] { "HUD_321_GO" });
						Function.Call((Hash)3423943577717663365L, new InputArgument[] { "HUD_321_GO", false, -1 });
						UI.HudandRadar(true, true);
						UI.scaleformTitle = "Heist Passed";
						UI.scaleformDescription = Game.Player.Name + " Completed  " + HeistName;
						// Starting at state 0 requests the shard's own movie.
						UI.Passed_Index = 0;
						UI.ShowScaleform = true;
					}
					else
					{
						UI.HeistPassedScreen = 2;
					}
					break;
				}
				case 2:
				{
					Medal = Medal.ToUpper();
					// Each stage is sent to all three layers in the same order, all addressing the
					// "CELEB_HEIST" wall: clean up both ids, create the wall, then add the result
					// row, the MFH table, the PSCORE table, the cash animation, the background and
					// the show call. A pause is sent between stages.
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CLEANUP", new object[] { "CELEB_HEIST" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CLEANUP", new object[] { "CELEB_HEIST" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CLEANUP", new object[] { "CELEB_HEIST" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CLEANUP", new object[] { "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CLEANUP", new object[] { "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CLEANUP", new object[] { "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_STAT_WALL", new object[] { "CELEB_HEIST", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_STAT_WALL", new object[] { "CELEB_HEIST", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_STAT_WALL", new object[] { "CELEB_HEIST", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_HEIST", HeistName, MissionSubtitle, "", true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_HEIST", HeistName, MissionSubtitle, "", true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_HEIST", HeistName, MissionSubtitle, "", true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					// The MFH table is created and added to the wall without any rows.
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_MFH" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_STAT_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					// Each medal check is separate, but at most one can match the upper-cased
					// text. "gold" becomes "GOLD" and gives one row coloured HUD_COLOUR_GOLD; text
					// such as "NONE" adds no row at all.
					if (Medal.Equals("PLATINUM"))
					{
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_PLATINUM" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_PLATINUM" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_PLATINUM" });
					}
					if (Medal.Equals("GOLD"))
					{
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_GOLD" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_GOLD" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_GOLD" });
					}
					if (Medal.Equals("SILVER"))
					{
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_SILVER" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_SILVER" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_SILVER" });
					}
					if (Medal.Equals("BRONZE"))
					{
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_BRONZE" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_BRONZE" });
						UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TO_TABLE", new object[] { "CELEB_HEIST", "CELEB_PSCORE", Player_Name, Medal, Player_Name, true, true, false, "HUD_COLOUR_BRONZE" });
					}
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_HEIST", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_INCREMENTAL_CASH_ANIMATION", new object[] { "CELEB_HEIST", "SUMMARY" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_INCREMENTAL_CASH_ANIMATION", new object[] { "CELEB_HEIST", "SUMMARY" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_INCREMENTAL_CASH_ANIMATION", new object[] { "CELEB_HEIST", "SUMMARY" });
					// The cash step counts from 0 up to take, labelled "TOTAL CASH EARNED". For
					// take 50000, the display runs 0 to 50000.
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_INCREMENTAL_CASH_WON_STEP", new object[] { "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_INCREMENTAL_CASH_WON_STEP", new object[] { "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_INCREMENTAL_CASH_WON_STEP", new object[] { "CELEB_HEIST", "SUMMARY", 0, take, "TOTAL CASH EARNED", "", "", "", 3, 3 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", new object[] { "CELEB_HEIST", "SUMMARY" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", new object[] { "CELEB_HEIST", "SUMMARY" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_INCREMENTAL_CASH_ANIMATION_TO_WALL", new object[] { "CELEB_HEIST", "SUMMARY" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_HEIST", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_HEIST", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_HEIST", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_HEIST", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "SHOW_STAT_WALL", new object[] { "CELEB_HEIST" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "SHOW_STAT_WALL", new object[] { "CELEB_HEIST" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "SHOW_STAT_WALL", new object[] { "CELEB_HEIST" });
					// The wall stays drawn for 15000 ms, and a looped postfx is started with
					// duration 0. StopAllAnimPostFX in step 3 is what ends the postfx.
					UI.DisplayTimer = Game.GameTime + 15000;
					UI.PlayAnimPostFX("HeistCelebPass", 0, true);
					UI.HeistPassedScreen = 3;
					break;
				}
				case 3:
				{
					// Same pair of draw calls as MissionName_MissionCelebrate, repeated every tick
					// of step 3: a combined call with the first and third handles, then a call
					// with the third handle on its own.
					Function.Call(unchecked((Hash)(-3507319091994211099L)), new InputArgument[] { UI.HeistPassedScaleformSegment1, UI.HeistPassedScaleformSegment3, 255, 255, 255, 255 });
					Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.HeistPassedScaleformSegment3, 255, 255, 255, 255 });
					if (Game.GameTime > UI.DisplayTimer)
					{
						UI.StopAllAnimPostFX();
						UI.HudandRadar(true, true);
						Function.Call((Hash)8641588576275202416L, new InputArgument[] { "HUD_321_GO" });
						// At the end, it releases the call naming "HUD_321_GO" and makes one call
						// with no arguments. DeleteMissionPassScaleform then yields once and
						// requests fresh handles, so the next wall starts from new ones.
						Function.Call(unchecked((Hash)(-4987740428500549215L)), new InputArgument[0]);
						UI.DeleteMissionPassScaleform();
						UI.DisplayTimer = 0;
						// Control, HUD and radar are given back here once the display time has
						// passed.
						Game.Player.CanControlCharacter = true;
						UI.HeistPassedScreen = -1;
						UI.ShowHeistPassed = false;
					}
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Same four-step shape as HeistCompleteScaleform, with the failed wall, a 5000 ms display
		/// and no fallback. Step 1 loops with Script.Wait(10) until all three movies report loaded,
		/// so that tick pauses the script until they do. The final check passes once the loops
		/// exit.
		/// </summary>
		public static void HeistFailedScaleform(string HeistName)
		{
			switch (UI.HeistPassedScreen)
			{
				case 0:
				{
					UI.HeistPassedScreen = 1;
					break;
				}
				case 1:
				{
					Game.Player.CanControlCharacter = false;
					Audio.SetAudioFlag(AudioFlags.LoadMPData, true);
					UI.DeleteMissionPassScaleform();
					Function.Call((Hash)88524962657658098L, new InputArgument[] { "CREATOR_SCENES_AMBIENCE" });
					Function.Call((Hash)88524962657658098L, new InputArgument[] { "MP_LEADERBOARD_SCENE" });
					Function.Call((Hash)8641588576275202416L, new InputArgument[] { "HUD_321_GO" });
					Function.Call((Hash)3423943577717663365L, new InputArgument[] { "HUD_321_GO", false, -1 });
					UI.HudandRadar(false, false);
					UI.HeistPassedScaleformSegment1 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
					UI.HeistPassedScaleformSegment2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
					UI.HeistPassedScaleformSegment3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
					while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment1 }))
					{
						Script.Wait(10);
					}
					while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment2 }))
					{
						Script.Wait(10);
					}
					while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment3 }))
					{
						Script.Wait(10);
					}
					if (Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment1 }) && Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment2 }) && Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment3 }))
					{
						UI.HeistPassedScreen = 2;
					}
					break;
				}
				case 2:
				{
					// All calls address the "CELEB_FAILED" wall. The result row shows HeistName,
					// "FAILED" and HeistFailedReason. The PSCORE table is added with no rows, and
					// two pause stages come before the background.
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CLEANUP", new object[] { "CELEB_FAILED" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CLEANUP", new object[] { "CELEB_FAILED" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CLEANUP", new object[] { "CELEB_FAILED" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_STAT_WALL", new object[] { "CELEB_FAILED", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_STAT_WALL", new object[] { "CELEB_FAILED", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_STAT_WALL", new object[] { "CELEB_FAILED", "HUD_COLOUR_BLACK" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_FAILED", HeistName, "FAILED", UI.HeistFailedReason, true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_FAILED", HeistName, "FAILED", UI.HeistFailedReason, true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_MISSION_RESULT_TO_WALL", new object[] { "CELEB_FAILED", HeistName, "FAILED", UI.HeistFailedReason, true, true, true });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "CREATE_STAT_TABLE", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "CREATE_STAT_TABLE", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "CREATE_STAT_TABLE", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_STAT_TABLE_TO_WALL", new object[] { "CELEB_FAILED", "CELEB_PSCORE" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "PAUSE", new object[] { "CELEB_FAILED", 2 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_FAILED", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_FAILED", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "ADD_BACKGROUND_TO_WALL", new object[] { "CELEB_FAILED", 75, 0 });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment1, "SHOW_STAT_WALL", new object[] { "CELEB_FAILED" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment2, "SHOW_STAT_WALL", new object[] { "CELEB_FAILED" });
					UI.RunScaleformFunction(UI.HeistPassedScaleformSegment3, "SHOW_STAT_WALL", new object[] { "CELEB_FAILED" });
					// The failed wall is drawn for 5000 ms and uses the same looped
					// "HeistCelebPass" postfx as the passed wall.
					UI.DisplayTimer = Game.GameTime + 5000;
					UI.PlayAnimPostFX("HeistCelebPass", 0, true);
					UI.HeistPassedScreen = 3;
					break;
				}
				case 3:
				{
					Function.Call(unchecked((Hash)(-3507319091994211099L)), new InputArgument[] { UI.HeistPassedScaleformSegment1, UI.HeistPassedScaleformSegment3, 255, 255, 255, 255 });
					Function.Call((Hash)1005998793517194209L, new InputArgument[] { UI.HeistPassedScaleformSegment3, 255, 255, 255, 255 });
					if (Game.GameTime > UI.DisplayTimer)
					{
						UI.StopAllAnimPostFX();
						UI.HudandRadar(true, true);
						Function.Call((Hash)8641588576275202416L, new InputArgument[] { "HUD_321_GO" });
						Function.Call(unchecked((Hash)(-4987740428500549215L)), new InputArgument[0]);
						UI.DeleteMissionPassScaleform();
						UI.DisplayTimer = 0;
						// Clears both heist flags, because this method is reached through
						// ShowHeistFailed but shares HeistPassedScreen with the passed wall.
						Game.Player.CanControlCharacter = true;
						UI.HeistPassedScreen = -1;
						UI.ShowHeistPassed = false;
						UI.ShowHeistFailed = false;
					}
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// A duration of 0 with looped true is how both heist walls call it. The shard methods make
		/// the same native call directly with "SuccessNeutral" and a fixed time.
		/// </summary>
		public static void PlayAnimPostFX(string animpostfxname, int duration, bool looped)
		{
			Function.Call((Hash)2451857716230485796L, new InputArgument[] { animpostfxname, duration, looped });
		}

		/// <summary>
		/// Stops every postfx at once, not only the one the heist walls started.
		/// </summary>
		public static void StopAllAnimPostFX()
		{
			Function.Call(unchecked((Hash)(-5409425576074413179L)), new InputArgument[0]);
		}

		/// <summary>
		/// Calls the named method on one movie and pushes the arguments in order according to their
		/// exact runtime type. int, float and bool are pushed directly. A double is narrowed to
		/// float. string and char are pushed as "STRING" components, a char as a one-character
		/// string. Any other type, such as long or byte, is skipped without error. For example,
		/// {"CELEB_HEIST", 2} pushes a string and then an int.
		/// </summary>
		public static void RunScaleformFunction(int Handle, string name, params object[] args)
		{
			Function.Call(unchecked((Hash)(-656248923347195570L)), new InputArgument[] { Handle, name });
			foreach (object obj in args)
			{
				if (obj.GetType() == typeof(int))
				{
					Function.Call<int>(unchecked((Hash)(-4336821193739516250L)), new InputArgument[] { (int)obj });
				}
				else if (obj.GetType() == typeof(float))
				{
					Function.Call(unchecked((Hash)(-2983856120574135014L)), new InputArgument[] { (float)obj });
				}
				else if (obj.GetType() == typeof(double))
				{
					Function.Call(unchecked((Hash)(-2983856120574135014L)), new InputArgument[] { (float)((double)obj) });
				}
				else if (obj.GetType() == typeof(bool))
				{
					Function.Call(unchecked((Hash)(-4214202967555918760L)), new InputArgument[] { (bool)obj });
				}
				else if (obj.GetType() == typeof(string))
				{
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { (string)obj });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
				}
				else if (obj.GetType() == typeof(char))
				{
					Function.Call(unchecked((Hash)(-9208871647656321451L)), new InputArgument[] { "STRING" });
					Function.Call((Hash)7789129354908300458L, new InputArgument[] { ((char)obj).ToString() });
					Function.Call((Hash)3904107679495919961L, new InputArgument[0]);
				}
			}
			Function.Call(unchecked((Hash)(-4145164815407030701L)), new InputArgument[0]);
		}

		/// <summary>
		/// Requests the three heist handles and then waits in 10 ms steps until each reports
		/// loaded, in BG, FG, main order. The script is paused until all three are loaded.
		/// </summary>
		public static void RequestMissionPassScaleform()
		{
			UI.HeistPassedScaleformSegment1 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_BG" });
			UI.HeistPassedScaleformSegment2 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION_FG" });
			UI.HeistPassedScaleformSegment3 = Function.Call<int>((Hash)7343092289874906331L, new InputArgument[] { "MP_CELEBRATION" });
			while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment1 }))
			{
				Script.Wait(10);
			}
			while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment2 }))
			{
				Script.Wait(10);
			}
			while (!Function.Call<bool>(unchecked((Hash)(-8795499778314053874L)), new InputArgument[] { UI.HeistPassedScaleformSegment3 }))
			{
				Script.Wait(10);
			}
		}

		/// <summary>
		/// Only the int value reaches the game, as the first parameter of SHARD_ANIM_OUT in the
		/// shard methods. The values are not consecutive, so a cast from an arbitrary int need not
		/// match a named member.
		/// </summary>
		public enum ScaleformColour
		{
			White = 1,
			Black = 2,
			Grey = 3,
			Red = 6,
			Pink = 7,
			DarkRed = 8,
			LightBlue = 9,
			Yellow = 12,
			Sandy = 13,
			Gold = 14,
			Peach = 15,
			SkinTone = 16,
			Brown = 17,
			LightGreen = 18,
			ForestGreen = 20,
			Purple = 21,
			LightPurple = 22,
			DarkPurple = 23,
			HotPink = 24,
			Green = 25,
			SkyBlue = 26,
			EnemyRed = 27,
			PinkRed = 28,
			Orange = 39,
			BrightYellow = 64,
		}

		/// <summary>
		/// Only Positive is compared. Any other value, including an undefined int cast to this
		/// enum, selects the "MP_Flash" sound.
		/// </summary>
		public enum ScaleformSound
		{
			Positive = 1,
			Nagative = 2,
		}
	}
}
