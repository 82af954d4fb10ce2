/*
 * Builds the whole scene in code: templates that the scripts instantiate, the menu objects and the
 * play area. Small helpers create named objects carrying a sprite, a text or a button, and
 * Engine.Template registers each prefab root, some under a path. Build first makes the effects,
 * balls, markers and tracks, since later objects hold references to them. It then builds the game
 * assets, which the menu's DesAsset receives, and ends with Engine.Load once everything exists.
 * Script fields are set directly, or by reflection where the field name is built from a string.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene as Unity would load it: named objects with blank sprites, every script placed and wired,
/// and the templates (prefabs) the scripts instantiate. The menus stand at x = 0, the game at x = 100
/// on the play plane y = -10, seen from above by the main camera. A track's first 36 units, where its
/// chains are laid out, rise from below the plane.
/// </summary>
public static class Scene
{
	/// <summary>
	/// A sprite id is an index into this array, so reordering it changes which name every stored
	/// spriteId shows. Item icons and Describe both depend on these positions.
	/// </summary>
	static readonly string[] Sprites = { "blank", "LIghtOn", "LightOn_star", "Lightoff_star", "LightOff", "DirectOn0", "DirectOn1", "DirectOn2",
		"DirectOff0", "DirectOff1", "DirectOff2", "LevelStateOn", "LevelStateOff", "LevelStartOn", "LevelStartOff", "Caidan", "Daoliu", "Jiguang", "Zhadan", "Zanting" };
	/// <summary>
	/// The order is the shop item index. Every name also appears in Sprites, so the IndexOf lookup
	/// for an item icon never returns -1.
	/// </summary>
	static readonly string[] ItemNames = { "Caidan", "Daoliu", "Jiguang", "Zhadan", "Zanting" };

	/// <summary>
	/// The parent is set before localPosition, so the numbers given are offsets from the parent.
	/// Setting the parent afterwards would keep the world position and shift the local one.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static tk2dTextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		tk2dTextMesh t = Obj(name, parent, x, y, z).AddComponent<tk2dTextMesh>();
		t.text = text;
		return t;
	}

	static tk2dSlicedSprite Sprite(string name, GameObject parent, float x, float y, float z, string sprite = "blank")
	{
		tk2dSlicedSprite s = Obj(name, parent, x, y, z).AddComponent<tk2dSlicedSprite>();
		s.collection = Sprites;
		// A name that is not in Sprites gives -1, and Host's Describe then prints no sprite name.
		// The default "blank" is id 0.
		s.spriteId = Array.IndexOf(Sprites, sprite);
		return s;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z, GameObject target, string click)
	{
		GameObject go = Sprite(name, parent, x, y, z).gameObject;
		// SimulateClick refuses an object without an enabled collider, so every button needs this
		// collider to be clickable.
		go.AddComponent<BoxCollider>();
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		// A null target sends the click messages to the button's own object.
		item.target = target;
		item.onClick = click;
		return go;
	}

	static GameObject Effect(string name)
	{
		GameObject go = Obj(name, null, 0, 0, 0);
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<ParticlControl>();
		// The effect is registered as a template with no path and is returned for other objects to
		// hold.
		return Engine.Template(go);
	}

	// a combo popup: count, score and a title on a background
	static void Bonus<T>(string path) where T : Component
	{
		// Substring(6) drops the "Other/" prefix. For example, "Other/ConBonsScorePartic" yields
		// an object named "ConBonsScorePartic".
		GameObject go = Obj(path.Substring(6), null, 0, 0, 0);
		T bonus = go.AddComponent<T>();
		// The fields are found by name, so T must declare public fields tm1, tm2, tm3 and ts. A
		// missing one makes GetField return null, and the SetValue call then throws.
		typeof(T).GetField("tm1").SetValue(bonus, Text("Num", go, 0, 0, 0));
		typeof(T).GetField("tm2").SetValue(bonus, Text("Score", go, 0, -0.5f, 0));
		typeof(T).GetField("tm3").SetValue(bonus, Text("Combo", go, 0, 0.5f, 0, "Combo"));
		typeof(T).GetField("ts").SetValue(bonus, Sprite("Bg", go, 0, 0, 0.1f));
		Engine.Template(go, path);
	}

	static GameObject Marker(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// Markers get only a small trigger-sized sphere of radius 0.2 and a DestoryDie script.
		go.AddComponent<SphereCollider>().radius = 0.2f;
		go.AddComponent<DestoryDie>();
		return go;
	}

	public static void Build()
	{
		// The four effects are made first because Ball, GameAssests and the main menu all take
		// them.
		GameObject coll = Effect("CollParticl"), des = Effect("DesParticl"), guangli = Effect("Guangli"), yanwu = Effect("yanwu");
		// Of the effects, only the flare is registered under a path ("Other/flare 24").
		Engine.Template(Effect("flare 24"), "Other/flare 24");
		GameObject light2 = Effect("Light2");
		// lizi is a child of Light2, so it is part of that effect's template.
		LiziZhuan lizi = Obj("lizi", light2, 0, 0, 0).AddComponent<LiziZhuan>();
		lizi.MoveSpeed = 2;
		lizi.RotaSpeed = 90;

		tk2dTextMesh score = Text("ScorePartic", null, 0, 0, 0);
		score.gameObject.AddComponent<DestroyScore>();
		Engine.Template(score.gameObject, "Other/ScorePartic");
		Bonus<ConBosScore>("Other/ConBonsScorePartic");
		Bonus<ConBosScore1>("Other/ConBonsScorePartic1");

		// the spline a shot ball's visual slides along into its place in the chain
		GameObject slide = Obj("BallSpline", null, 0, 0, 0);
		slide.AddComponent<CurvySpline>();
		Splineroad road = slide.AddComponent<Splineroad>();
		road.startObj = Obj("start", slide, 0, 0, 0);
		road.endObj = Obj("end", slide, 0, 0, 0);
		Engine.Template(slide);

		GameObject[] balls = new GameObject[5];
		// Ball i gets colour index i, giving Ball0 to Ball4 colours 0 to 4. The two item balls
		// below both use colour 0.
		for (int i = 0; i < 5; i++) balls[i] = Ball("Ball" + i, i, slide, coll, des);
		GameObject caidan = Ball("Caidan", 0, slide, coll, des), zhadan = Ball("ZhaDan", 0, slide, coll, des);
		GameObject push = Obj("Push", null, 0, 0, 0);
		push.transform.localScale = Vector3.one * 0.4f;
		push.AddComponent<SphereCollider>();
		push.AddComponent<PushBall>();
		Engine.Template(push);
		// Cube holds the five ball transforms followed by Push: six entries, with Cube[5] being
		// Push.
		Transform[] cube = balls.Select(b => b.transform).Append(push.transform).ToArray();
		GameObject dire = Engine.Template(Marker("Direction", null, 0, 0, 0)), over = Engine.Template(Marker("Over", null, 0, 0, 0));

		// Road_1 has a single track. Its last point (2, 0, -0.5) becomes the place of its die
		// collider in Road.
		Road("Map/Road_1", cube, dire, over, new[] {
			new Vector3(0, -36, 5), new Vector3(0, -1, 5), new Vector3(0, 0, 5), new Vector3(-2.3f, 0, 4), new Vector3(2.3f, 0, 2.6f), new Vector3(-2.3f, 0, 1.2f), new Vector3(2, 0, -0.5f) });
		// Road_2 has two tracks, the left half mirrored from the right one by Half.
		Road("Map/Road_2", cube, dire, over, Half(-1), Half(1));

		// The game assets are built before the menu because DesAsset.GameAssests is given this
		// template.
		GameObject game = GameAssests(balls, caidan, zhadan, guangli);

		// the menus
		GameObject menu = Obj("MainMenu", null, 0, 0, 0);
		menu.AddComponent<AudioSource>();
		menu.AddComponent<DataBase>();
		menu.AddComponent<DesAsset>().GameAssests = game;
		MainBgControl main = menu.AddComponent<MainBgControl>();
		main.yanwu = yanwu;
		main.Light2 = light2;
		main.MainMenu = Obj("MenuPanel", menu, 0, 0, 0);
		// Each Start/End pair marks where a menu piece begins and where it ends up. LeftBg and
		// RightBg are placed at their End points. Title, BtnGo, BtnMusic and BtnGoogle are placed
		// at their Start points, for example BtnMusic at MusicStart (-5, -3, -4).
		main.LeftStart = Obj("LeftStart", menu, -6, 0, -3);
		main.LeftEnd = Obj("LeftEnd", menu, -1.5f, 0, -3);
		main.RightStart = Obj("RightStart", menu, 6, 0, -3);
		main.RightEnd = Obj("RightEnd", menu, 1.5f, 0, -3);
		main.LeftBg = Sprite("LeftBg", menu, -1.5f, 0, -3).gameObject;
		main.RightBg = Sprite("RightBg", menu, 1.5f, 0, -3).gameObject;
		main.TitleStart = Obj("TitleStart", menu, 0, 7, -4);
		main.TitleEnd = Obj("TitleEnd", menu, 0, 3, -4);
		main.GoStart = Obj("GoStart", menu, 0, -7, -4);
		main.GoEnd = Obj("GoEnd", menu, 0, -1, -4);
		main.MusicStart = Obj("MusicStart", menu, -5, -3, -4);
		main.MusicEnd = Obj("MusicEnd", menu, -2, -3, -4);
		main.GoogleStart = Obj("GoogleStart", menu, 5, -3, -4);
		main.GoogleEnd = Obj("GoogleEnd", menu, 2, -3, -4);
		main.MainTitle = Sprite("Title", menu, 0, 7, -4).gameObject;
		main.BtnGo = Button("BtnGo", menu, 0, -7, -4, menu, "GotoLevel");
		main.BtnMusic = Button("BtnMusic", menu, -5, -3, -4, menu, "ChangeMusic");
		main.BtnGoogle = Button("BtnGoogle", menu, 5, -3, -4, menu, "openReview");
		// Share and Back sit under MenuPanel but target the MainMenu object, so their messages
		// reach the scripts on MainMenu.
		Button("BtnShare", main.MainMenu, -1, -5, -4, menu, "openShareGame");
		Button("BtnBack", main.MainMenu, 1, -5, -4, menu, "openBack");
		// Only these three buttons get a sound item and MusicControl, and isControl is true only
		// for BtnMusic.
		foreach (GameObject b in new[] { main.BtnGo, main.BtnMusic, main.BtnGoogle })
		{
			b.AddComponent<tk2dUISoundItem>();
			b.AddComponent<MusicControl>().isControl = b == main.BtnMusic;
		}
		main.AudioClipOpenDoor = new AudioClip("OpenDoor");
		main.AudioClipCloseDoor = new AudioClip("CloseDoor");
		// AssestGame and RoadLine are registered as empty templates.
		main.AssestGame = Engine.Template(Obj("AssestGame", null, 0, 0, 0));
		main.RoadLine = Engine.Template(Obj("RoadLine", null, 0, 0, 0));
		main.LevelBg = LevelBg();
		main.ShopPannel = ShopPannel();
		main.BuyItem = BuyItem();
		main.FailedPannel = FailedPannel();
		main.SuccessPannel = SuccessPannel();
		main.PausePannel = PausePannel();

		// the play area: camera, aim plane and walls
		GameObject camera = Obj("Main Camera", null, 100, 0, 11.5f, "MainCamera");
		camera.transform.localEulerAngles = new Vector3(90, 0, 0);
		camera.AddComponent<Camera>().orthographicSize = 6;
		// A flat 7.2 × 12 box set 0.4 above the plane, centred under the camera.
		Obj("Touch", null, 100, Host.PlaneY + 0.4f, 11.5f).AddComponent<BoxCollider>().size = new Vector3(7.2f, 0.1f, 12);
		// The walls stand at x 96 and 104 (4 either side of the centre) and at z 5.5 and 17.5 (6
		// either side of 11.5), closing in the Touch area.
		foreach (Vector3[] wall in new[] { new[] { new Vector3(96, Host.PlaneY, 11.5f), new Vector3(1, 2, 12) }, new[] { new Vector3(104, Host.PlaneY, 11.5f), new Vector3(1, 2, 12) },
			new[] { new Vector3(100, Host.PlaneY, 17.5f), new Vector3(9, 2, 1) }, new[] { new Vector3(100, Host.PlaneY, 5.5f), new Vector3(9, 2, 1) } })
			Obj("border", null, wall[0].x, wall[0].y, wall[0].z).AddComponent<BoxCollider>().size = wall[1];

		Obj("BallTool", null, 0, 0, 0).AddComponent<TestcreateGame>().balls = balls;
		// This is called last, once every template and scene object has been created.
		Engine.Load();
	}

	// one of the two tracks of Road_2, on the left (side -1) or the right half of the play area
	static Vector3[] Half(float side)
	{
		// side scales only x, so Half(-1) mirrors the track. For example, (2.6, 0, 4.2) becomes
		// (-2.6, 0, 4.2). The first three points share one x and rise straight up from y -36 to 0.
		return new[] { new Vector3(1.3f, -36, 5), new Vector3(1.3f, -1, 5), new Vector3(1.3f, 0, 5), new Vector3(2.6f, 0, 4.2f), new Vector3(0.5f, 0, 3.4f),
			new Vector3(2.6f, 0, 2.6f), new Vector3(0.5f, 0, 1.8f), new Vector3(2.6f, 0, 1), new Vector3(1.5f, 0, -0.5f) }.Select(p => new Vector3(side * p.x, p.y, p.z)).ToArray();
	}

	static GameObject Ball(string name, int colour, GameObject slide, GameObject coll, GameObject des)
	{
		// Balls carry the "GameBall" tag and the same 0.4 scale as Push.
		GameObject ball = Obj(name, null, 0, 0, 0, "GameBall");
		ball.transform.localScale = Vector3.one * 0.4f;
		ball.AddComponent<SphereCollider>();
		GameObject qius = Obj("qius", ball, 0, 0, 0);
		BallCheckin check = qius.AddComponent<BallCheckin>();
		// The ball's inner qius object holds the slide spline template and, as endObj, the ball
		// itself.
		check.splie = slide;
		check.endObj = ball;
		GameObject shadow = Obj("shadow", ball, 0, -0.5f, 0);
		Rotation angles = shadow.AddComponent<Rotation>();
		// The Rotation values are read right after AddComponent, so the shadow takes the angles
		// the component holds at creation.
		shadow.transform.localEulerAngles = new Vector3(angles.x, angles.y, angles.z);
		SpriteBall sb = ball.AddComponent<SpriteBall>();
		sb.Colordex = colour;
		sb.DesParticl = des;
		sb.CollParticl = coll;
		sb.Shadew = shadow;
		sb.Myball = qius;
		// Myball and MyselfObj both point at the same qius object.
		sb.MyselfObj = qius;
		return Engine.Template(ball);
	}

	static void Road(string path, Transform[] cube, GameObject dire, GameObject over, params Vector3[][] tracks)
	{
		// Substring(4) drops the "Map/" prefix. For example, "Map/Road_1" yields "Road_1".
		GameObject road = Obj(path.Substring(4), null, 0, 0, 0);
		CreateBalls create = road.AddComponent<CreateBalls>();
		create.Cube = cube;
		create.balDire = dire;
		create.BalOver = over;
		create.Partents = Obj("Balls", road, 0, 0, 0);
		for (int k = 0; k < tracks.Length; k++)
		{
			CurvySpline spline = Obj("Spline" + (k + 1), road, 0, 0, 0).AddComponent<CurvySpline>();
			// Control points are named CP0, CP1, … and created in track order. The spline runs
			// through its children in that order, so the order of the points is the order of the
			// track.
			for (int i = 0; i < tracks[k].Length; i++) Obj("CP" + i, spline.gameObject, tracks[k][i].x, tracks[k][i].y, tracks[k][i].z);
			Vector3 end = tracks[k][tracks[k].Length - 1];
			// The die box sits at the last point's x and z, with y set to 0, and is tagged "die".
			// The first track's box is named "die" and every later one "die1".
			Obj(k == 0 ? "die" : "die1", road, end.x, 0, end.z, "die").AddComponent<BoxCollider>().size = new Vector3(0.6f, 1, 0.6f);
			// Only two splines are held. A third track would overwrite Spline2.
			if (k == 0) create.Spline1 = spline; else create.Spline2 = spline;
		}
		Engine.Template(road, path);
	}

	static GameObject GameAssests(GameObject[] balls, GameObject caidan, GameObject zhadan, GameObject guangli)
	{
		GameObject game = Obj("GameAssests", null, 0, 0, 0);
		game.AddComponent<AudioSource>();
		game.AddComponent<ItweenPlugin>();
		Totalcontrol total = game.AddComponent<Totalcontrol>();
		string[] clips = { "Collider", "DesTroy", "Shoot", "Combos1", "Combos2", "Combos3", "Bomb", "LightHit" };
		// Each clip name forms a field name. For example, "Shoot" fills
		// Totalcontrol.AudioClipShoot, so every listed name needs a matching public field.
		foreach (string clip in clips) typeof(Totalcontrol).GetField("AudioClip" + clip).SetValue(total, new AudioClip(clip));

		// The cannon stands on the play plane. Pao and ShootBall sit at its origin, so they move
		// with it.
		GameObject cannon = Obj("Cannon", game, 0, Host.PlaneY, 7.5f);
		GameObject pao = Obj("Pao", cannon, 0, 0, 0);
		GameObject shooter = Obj("ShootBall", cannon, 0, 0, 0);
		ShootBall shoot = shooter.AddComponent<ShootBall>();
		shoot.pao = pao;
		// First, Second and Third are offsets from ShootBall.
		shoot.First_Obj = Obj("First", shooter, 0, 0, 0.3f);
		shoot.Second_Obj = Obj("Second", shooter, 0, 0, -0.2f);
		shoot.Third_Obj = Obj("Third", shooter, 0.35f, 0, -0.45f);
		shoot.AllBall = balls;
		// Index 0 is the Caidan ball and index 1 the ZhaDan ball.
		shoot.DaojuM = new[] { caidan, zhadan };
		shoot.ShootObj = Obj("ShootObj", game, 0, Host.PlaneY, 12);
		shoot.GuangliPos = Obj("GuangliPos", pao, 0, 0, 0.5f);
		shoot.Guangli = guangli;
		GameObject aim = Obj("Direct", pao, 0, 0, 0);
		// Like the camera, the aim line is turned 90° about x.
		aim.transform.localEulerAngles = new Vector3(90, 0, 0);
		DirectShow direct = aim.AddComponent<DirectShow>();
		direct.balls = Sprite("PaoBall", pao, 0, 0, 0.3f).gameObject;
		direct.DirctSprite = Sprite("DirctSprite", aim, 0, 0.5f, 0);
		direct.LightBg = Sprite("LightBg", aim, 0, 0.5f, 0);
		// ShootBall and DirectShow share one LightBg object.
		shoot.LightBg = direct.LightBg.gameObject;
		// The target is the ShootBall object, so "Change" reaches ShootBall.
		Button("BtnChange", game, 0, Host.PlaneY + 1, 7.5f, shooter, "Change");
		// The two cannon-position buttons sit at x -1.8 and 1.8. Their target is null, so
		// "Changeposition" goes to the button itself, where PaoPositionChange holds the cannon.
		for (int i = 0; i < 2; i++) Button("PaoPos" + (i + 1), game, i == 0 ? -1.8f : 1.8f, Host.PlaneY, 7.5f, null, "Changeposition").AddComponent<PaoPositionChange>().Pao = cannon;

		GameObject hud = Obj("Anchor (LowerCenter)", game, 0, Host.PlaneY + 1, 6.9f);
		PropControl prop = hud.AddComponent<PropControl>();
		// These three arrays run in parallel by index. names forms the field names "Prop…" and
		// "Prop…Once", meshes gives the text field names, and calls gives the message each button
		// sends.
		string[] names = { "CaiDan", "ShanDian", "DaoLiu", "ZhaDan", "ZanTing" };
		string[] meshes = { "CaiDanMesh", "JiguangMesh", "DaoLiuMesh", "ZhaDanMesh", "ZanTingMesh" };
		string[] calls = { "Caidan", "ShanDian", "DaoLiu", "ZhaDan", "ZanTing" };
		for (int i = 0; i < 5; i++)
		{
			// The buttons sit at x = -2.4 + 1.2·i, that is -2.4, -1.2, 0, 1.2 and 2.4.
			GameObject b = Button("Btn" + names[i], hud, -2.4f + 1.2f * i, 0, 0, null, "SendMessageBtn");
			Btn_SendMes send = b.AddComponent<Btn_SendMes>();
			// TarName is the HUD object's name, "Anchor (LowerCenter)".
			send.TarName = hud.name;
			send.FuncName = calls[i];
			typeof(PropControl).GetField("Prop" + names[i]).SetValue(prop, b.GetComponent<tk2dUIItem>());
			typeof(PropControl).GetField("Prop" + names[i] + "Once").SetValue(prop, Sprite("Once", b, 0.3f, 0, 0.3f).gameObject);
			typeof(PropControl).GetField(meshes[i]).SetValue(prop, Text("Num", b, 0, 0, -0.3f));
		}
		prop.Bt_PressAu = new AudioClip("Press");
		prop.DaoliuAu = new AudioClip("Daoliu");
		prop.ZantingAu = new AudioClip("Zanting");
		Btn_SendMes pause = Button("BtnPause", game, 2.5f, Host.PlaneY + 1, 16, null, "SendMessageBtn").AddComponent<Btn_SendMes>();
		// The pause message is sent to the object named "Pause_pannel".
		pause.TarName = "Pause_pannel";
		pause.FuncName = "ShowPausePannel";

		ScoreBar bar = Obj("ScoreBar", game, -1, Host.PlaneY + 1, 16).AddComponent<ScoreBar>();
		bar.LevelText = Text("LevelNum", bar.gameObject, 0, 0, 0);
		bar.ScoreText = Text("ScoreNum", bar.gameObject, 1.5f, 0, 0);

		DieDoorAnimation door = Obj("ExitDoor", game, 0, Host.PlaneY + 0.5f, 9).AddComponent<DieDoorAnimation>();
		// Each door half starts at its star point: UpDoor with star1 at z 0.3, DownDoor with star2
		// at z -0.3. End1 and End2 lie further out at z ±0.9.
		door.UpDoor = Sprite("UpDoor", door.gameObject, 2, 0, 0.3f).gameObject;
		door.DownDoor = Sprite("DownDoor", door.gameObject, 2, 0, -0.3f).gameObject;
		door.star1 = Obj("star1", door.gameObject, 2, 0, 0.3f).transform;
		door.star2 = Obj("star2", door.gameObject, 2, 0, -0.3f).transform;
		door.End1 = Obj("End1", door.gameObject, 2, 0, 0.9f).transform;
		door.End2 = Obj("End2", door.gameObject, 2, 0, -0.9f).transform;
		return Engine.Template(game);
	}

	static GameObject LevelBg()
	{
		GameObject level = Obj("LevelBg", null, 0, 0, 0);
		GameObject content = Obj("Content", level, 0, 0, 0);
		for (int i = 1; i <= 3; i++)
		{
			// The buttons sit at y = -3 + 1.5·i, giving -1.5, 0 and 1.5.
			GameObject b = Button("levelBtn_" + i, content, 0, -3 + 1.5f * i, -0.5f, null, "GoToShop");
			// With onDown and onUp also set, a simulated click sends OnDown, then OnUp, then
			// GoToShop.
			b.GetComponent<tk2dUIItem>().onDown = "OnDown";
			b.GetComponent<tk2dUIItem>().onUp = "OnUp";
			LevelBtn btn = b.AddComponent<LevelBtn>();
			btn.MyState = Sprite("State", b, 0, 0, 0);
			btn.LeveNum = Text("Num", b, 0, 0, -0.1f);
			btn.Start1 = Sprite("Star1", b, -0.4f, -0.5f, -0.1f);
			btn.Start2 = Sprite("Star2", b, 0, -0.5f, -0.1f);
			btn.Start3 = Sprite("Star3", b, 0.4f, -0.5f, -0.1f);
			btn.LightBgClone = Sprite("Light", b, 0, 0, 0.1f);
		}
		ReBeControl blink = Sprite("MaxLevel", level, 0, 0, -0.2f).gameObject.AddComponent<ReBeControl>();
		// The blink script drives the sprite on its own object.
		blink.my = blink.GetComponent<tk2dSlicedSprite>();
		blink.Alltime = 1;
		blink.speed = 2;
		return Engine.Template(level);
	}

	static GameObject ShopPannel()
	{
		GameObject root = Obj("ShopPannel", null, 0, 0, 0);
		Shop shop = root.AddComponent<Shop>();
		// Prices are indexed by DaoJuId, 0 to 4, which is the same id Shop passes to FreeNum.
		shop.Price = new[] { 30, 40, 60, 50, 40 };
		shop.ShopPanel = Obj("ShopPanel", root, 0, 0, 0);
		shop.ShopPanel.AddComponent<LeveData>().TotalCoin = Text("Coin", shop.ShopPanel, 0, 3, -0.1f);
		for (int i = 0; i < 5; i++)
		{
			ChoiceDaoJu item = Button("Item" + i, shop.ShopPanel, -2.4f + 1.2f * i, 0, -0.1f, null, "BuyDaoJu").AddComponent<ChoiceDaoJu>();
			// Each item's icon is its ItemNames entry, looked up in Sprites.
			item.GetComponent<tk2dSlicedSprite>().spriteId = Array.IndexOf(Sprites, ItemNames[i]);
			item.DaoJuId = i;
			item.Shoppanel = root;
		}
		// The target is the shop root, so "StartGame" reaches the Shop script.
		Button("BtnStart", shop.ShopPanel, 0, -3, -0.1f, root, "StartGame");
		// DoorLeft moves from x -18 to -13.5 and DoorRight from -6 to -10.5, each 4.5 units
		// towards the other.
		shop.DoorLeft = Sprite("DoorLeft", root, -18, 0, -3).gameObject;
		shop.DoorRight = Sprite("DoorRight", root, -6, 0, -3).gameObject;
		shop.DoorLeftEnd = Obj("DoorLeftEnd", root, -13.5f, 0, -3);
		shop.DoorRightEnd = Obj("DoorRightEnd", root, -10.5f, 0, -3);
		return Engine.Template(root);
	}

	static GameObject BuyItem()
	{
		GameObject root = Obj("BuyItem", null, 0, 0, 0);
		PannelItem item = root.AddComponent<PannelItem>();
		item.ItemIcon = Sprite("Icon", root, 0, 1, -0.1f);
		item.ConstMes = Text("Price", root, 0, 0, -0.1f);
		// These costs are parallel to ItemNames, entry for entry.
		item.ConstNum = new[] { 60, 80, 120, 100, 80 };
		item.ItemName = ItemNames;
		Button("BtnBuy", root, -1, -1.5f, -0.1f, root, "BuyItem");
		Button("BtnClose", root, 1, -1.5f, -0.1f, root, "CloseBuyPannel");
		return Engine.Template(root);
	}

	static GameObject FailedPannel()
	{
		GameObject root = Obj("FailedPannel", null, 0, 0, 0);
		PannelFailed failed = root.AddComponent<PannelFailed>();
		failed.Btn1 = Button("FailedRestart", root, -1, -1, -0.1f, root, "ReStart");
		failed.Btn2 = Button("FailedQuit", root, 1, -1, -0.1f, root, "Quit");
		failed.Bt1 = failed.Btn1.GetComponent<tk2dSlicedSprite>();
		failed.Bt2 = failed.Btn2.GetComponent<tk2dSlicedSprite>();
		// Both buttons start with their colliders disabled, so they refuse clicks and show
		// [locked] until something enables them.
		failed.Btn1.collider.enabled = failed.Btn2.collider.enabled = false;
		return Engine.Template(root);
	}

	static GameObject SuccessPannel()
	{
		GameObject root = Obj("SuccessPannel", null, 0, 0, 0);
		PannelSucessful won = root.AddComponent<PannelSucessful>();
		won.Title = Sprite("SuccessTitle", root, 0, 8, -0.1f).gameObject;
		won.Title_Start = Obj("Title_Start", root, 0, 8, -0.1f);
		won.Title_End = Obj("Title_End", root, 0, 2, -0.1f);
		// The score texts are children of Title, so they move with it.
		won.TotalScoreMesh = Text("Score", won.Title, 0, -0.5f, -0.1f);
		won.BestScoreMesh = Text("Best", won.Title, 0, -1, -0.1f);
		// Each button is placed at its _Start point, for example Home at Home_Start (-2, -8).
		won.BtnHome = Button("Home", root, -2, -8, -0.1f, root, "ButtonHome");
		won.Home_Start = Obj("Home_Start", root, -2, -8, -0.1f);
		won.Home_End = Obj("Home_End", root, -1.5f, -2, -0.1f);
		won.BtnRestart = Button("SuccessRestart", root, 0, -8, -0.1f, root, "ButtonRestart");
		won.Restart_Start = Obj("Restart_Start", root, 0, -8, -0.1f);
		won.Restart_End = Obj("Restart_End", root, 0, -2, -0.1f);
		won.BtnContinue = Button("Continue", root, 2, -8, -0.1f, root, "ButtonCoutinue");
		won.Coutinue_Start = Obj("Coutinue_Start", root, 2, -8, -0.1f);
		won.Coutinue_End = Obj("Coutinue_End", root, 1.5f, -2, -0.1f);
		return Engine.Template(root);
	}

	static GameObject PausePannel()
	{
		GameObject root = Obj("PausePannel", null, 0, 0, 0);
		PannelPause pause = root.AddComponent<PannelPause>();
		// The pause buttons start at x -6, and their End points are at x 0, in rows at y 1, 0 and
		// -1.
		pause.BtnResume = Button("Resume", root, -6, 1, -0.1f, root, "Resume");
		pause.ResumeStart = Obj("ResumeStart", root, -6, 1, -0.1f);
		pause.ResumeEnd = Obj("ResumeEnd", root, 0, 1, -0.1f);
		pause.BtnRestart = Button("PauseRestart", root, -6, 0, -0.1f, root, "ReStart");
		pause.RestartStart = Obj("RestartStart", root, -6, 0, -0.1f);
		pause.RestartEnd = Obj("RestartEnd", root, 0, 0, -0.1f);
		pause.BtnQuit = Button("PauseQuit", root, -6, -1, -0.1f, root, "Quit");
		pause.QuitStart = Obj("QuitStart", root, -6, -1, -0.1f);
		pause.QuitEnd = Obj("QuitEnd", root, 0, -1, -0.1f);
		return Engine.Template(root);
	}
}
