/*
 * Builds each level in code, with no scene file: every level method creates a camera, the objects
 * its scripts use, and those scripts with their fields pointing at the new objects. The helpers at
 * the bottom build on each other: Obj makes a positioned object that can be parented or inactive,
 * Box adds a sized collider to it, and Button puts a tk2dUIItem on a 2 by 1 Box that sends its own
 * name to a script's object. Hidden, AnimatedSprite, Path, Click, Wheels and Draggable build on
 * these. Levels are told apart only by their place in BuildOrder.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The levels in build order. Each creates the objects that its scripts use, with their components
/// and field values, as the level's scene would. Buttons are named after the handler that they
/// send; other objects after the field that points at them.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Each pair is (level name, build method), the shape Engine.Start takes, and a pair's position
	/// is its level index, so reordering them renumbers the levels.
	/// </summary>
	public static readonly (string, Action)[] BuildOrder =
	{
		("Menu", Menu), ("MakeBeans", MakeBeans), ("RoastBeans", RoastBeans), ("GrindBeans", GrindBeans),
		("Filling", Filling), ("Topping", Topping), ("Packing", Packing), ("Finish", Finish),
	};

	static void Menu()
	{
		AddCamera();
		var menu = Script<MenuManager>("menu");
		// Click adds an AudioSource to the script's own object and returns a fresh clip named
		// click.
		menu.click_sound = Click(menu);
		// The logo is created at (0,9) and the button at (0,-9), the first nodes of the two paths
		// below, so each path starts where its object already stands.
		menu.logo = Obj("logo", 0, 9);
		menu.play_button = Button("btn_play", menu, 0, -9);
		Path(menu, "logo_path", V(0, 9), V(0, 3));
		// Three nodes: from below the screen out to (-4,-5), then in to rest at (0,-3).
		Path(menu, "play_button_anim", V(0, -9), V(-4, -5), V(0, -3));
	}

	static void MakeBeans()
	{
		AddCamera();
		var bake = Script<BakeBeans>("bakeBeans");
		bake.click_sound = Click(bake);
		// A solid 4 by 4 box centred on the origin, spanning x and y from -2 to 2.
		var zone = Box("dropzone", 0, 0, 4, 4).AddComponent<Dropzone>();
		zone.beans = AnimatedSprite("beans", 0, -1);
		zone.arrow_point = Obj("arrow_point", 6, 0);
		zone.next_button = Button("makeBeansNext", bake, 7, -5);
		zone.fill_beans = Obj("fill_beans", 0, 0);
		zone.particle_beans = Obj("particle_beans", 0, 2);
		zone.bag_container = Obj("bag_container", -6, 0);
		// The bag and its drag icon are created as children of the container, at its point (-6,0).
		Draggable("bag", zone.bag_container);
	}

	static void RoastBeans()
	{
		AddCamera();
		var bake = Script<BakeBeans>("bakeBeans");
		bake.click_sound = Click(bake);
		// The button object also carries the Animator, so the cover that is clicked and the cover
		// that animates are one object.
		bake.oven_cover = Button("remove_ovenCover", bake, 0, 4).AddComponent<Animator>();
		bake.open_cover_arrow = Obj("open_cover_arrow", 0, 6);
		bake.next_arrow_visible = Button("roastBeansNext", bake, 7, -5);
		bake.particle_system = Obj("particle_system", 0, 2, false);
		var zone = Box("dropzone", 0, 0, 4, 4).AddComponent<Dropzone>();
		zone.pot_beans = AnimatedSprite("pot_beans", 0, 0);
		// Both scripts hold the arrow to the pot's spot and the arrow to close the cover.
		zone.roast_beans_arrow = bake.beans_spot_arrow = Obj("beans_spot_arrow", 0, 3, false);
		zone.close_arrow = bake.closecoverarrow = Obj("close_arrow", 2, 5, false);
		// One container serves both scripts, and it is also the parent of the draggable pot.
		zone.beans_pot_continer = bake.beans_pot_continer = Obj("beans_pot_continer", -6, 0);
		Draggable("pot", zone.beans_pot_continer);
	}

	static void GrindBeans()
	{
		AddCamera();
		var bake = Script<BakeBeans>("bakeBeans");
		bake.click_sound = Click(bake);
		var zone = Box("dropzone", 0, 0, 4, 4).AddComponent<Dropzone>();
		zone.gameObject.AddComponent<Animator>();
		zone.pot_beans3 = AnimatedSprite("pot_beans3", 0, 1);
		zone.beans_shake_anim = AnimatedSprite("beans_shake_anim", 0, -1).gameObject;
		zone.chocho_shake = Obj("chocho_shake", 0, -1, false);
		zone.beans_particle_system = Obj("beans_particle_system", 0, 2);
		// The startShake button starts inactive at (6,-3), the same spot as the on_button and
		// off_button objects below.
		zone.on_button = Button("startShake", bake, 6, -3, false);
		zone.arrow_pot_beans = Obj("arrow_pot_beans", -6, 2);
		// Both scripts hold the arrow to the switch and the next button.
		zone.arrow_on_btn = bake.down_arrow = Obj("arrow_on_btn", 6, -1, false);
		zone.next3 = bake.next_arrow = Button("nextArrow", bake, 7, -5);
		zone.beans_pot_continer_grinder = Obj("beans_pot_continer_grinder", -6, 0);
		Draggable("pot", zone.beans_pot_continer_grinder);
		// The grinder is kept by no field; only its ShakeGrinder script refers to it.
		Obj("grinder_body", 0, 3).AddComponent<ShakeGrinder>();
		// This on_button is a separate object from zone.on_button above, which is the startShake
		// button.
		bake.on_button = Obj("on_button", 6, -3, false);
		bake.off_button = Obj("off_button", 6, -3);
	}

	static void Filling()
	{
		AddCamera();
		var filling = Script<ChocklateFilling>("filling");
		var belt = filling.gameObject.AddComponent<MoveObject>();
		filling.click_sound = Click(filling);
		filling.chocklate_bg = Obj("chocklate_bg", 0, 12);
		filling.select_choklate_text = Obj("select_choklate_text", 0, 15);
		// The background's path starts at (0,12) and the text's at (0,15), where they are created;
		// the two _return paths run the same points backwards.
		Path(filling, "select_chocklate_bg", V(0, 12), V(0, 2));
		Path(filling, "select_chocklate_text", V(0, 15), V(0, 5));
		Path(filling, "select_chocklate_bg_return", V(0, 2), V(0, 12));
		Path(filling, "select_chocklate_text_return", V(0, 5), V(0, 15));
		// Parented to the background, so the three choice buttons move with it; at y 12 they sit
		// level with its starting point.
		Button("chocklateHeart", filling, -4, 12, parent: filling.chocklate_bg);
		Button("chocklatecube", filling, 0, 12, parent: filling.chocklate_bg);
		Button("chocklatebar", filling, 4, 12, parent: filling.chocklate_bg);
		filling.sprite_on = Obj("sprite_on", 8, 5);
		filling.sprite_off = Obj("sprite_off", 8, 5);
		filling.arrow_on_belt = Obj("arrow_on_belt", 8, 4);
		filling.arrow_on_filling_machine = Obj("arrow_on_filling_machine", -2, 7, false);
		Button("startmachine", filling, 8, 3);
		Button("stopmachine", filling, 8, 1);
		Button("starting_filling", filling, -2, 5);
		// The moulds ride the belt at y -4 through the stream at x -2.
		belt.empty_chocklate_obj = Enumerable.Range(0, 3).Select(i => Box("empty_chocklate_obj" + i, -10, -4, 2, 1, false)).ToArray();
		// The moulds are created at reset_position and move toward reached_point, 20 units to the
		// right along y -4.
		belt.reset_position = V(-10, -4);
		belt.reached_point = V(10, -4);
		belt.next_btn = Button("next_scene", filling, 8, -7, false);
		belt.particle_effect = Obj("particle_effect", 8, -6, false);
		// An inactive 2 by 4 trigger centred at (-2,-2), reaching down to y -4. A 2 by 1 mould at
		// y -4 overlaps it while its centre lies strictly between x -4 and x 0, since |x - (-2)|
		// must be below (2 + 2) / 2 = 2.
		var stream = Box("particle_system", -2, -2, 2, 4, false, true);
		filling.particle_system = stream;
		stream.AddComponent<ColliderEnter>().filled_chocklate_obj = belt.empty_chocklate_obj.Select((mould, i) =>
		{
			// Filled shape i is a child of mould i, created at the mould's point and inactive, so
			// it travels with that mould. The order of this array matches the order of the moulds.
			var filled = Obj("filled_chocklate_obj" + i, -10, -4, false, mould);
			// Flattened to a tenth of the mould's height.
			filled.transform.localScale = new Vector3(1, 0.1f, 1);
			return filled;
		}).ToArray();
		Wheels();
	}

	static void Topping()
	{
		AddCamera();
		var topping = Script<ToppingManager>("topping");
		// With false, Hidden makes plain objects with no colliders.
		topping.SelectionChocklateImgs = Hidden("SelectionChocklateImgs", 0, 2, false);
		topping.heart_toping_imgs = Hidden("heart_toping_imgs", 0, 2, false);
		topping.cube_toping_imgs = Hidden("cube_toping_imgs", 0, 2, false);
		topping.bar_toping_imgs = Hidden("bar_toping_imgs", 0, 2, false);
		topping.next_btn = Button("next_scene", topping, 8, -7);
		Button("topping_1", topping, -4, -4);
		Button("topping_2", topping, 0, -4);
		Button("topping_3", topping, 4, -4);
	}

	static void Packing()
	{
		AddCamera();
		// The lever's trigger lies across the belt at x 0; the chocolate rides the belt at y 0.
		var packing = Box("packing", 0, 0, 2, 2, true, true).AddComponent<PackingManager>();
		packing.click_sound = Click(packing);
		packing.packing_liver = Button("animationPlay", packing, 0, 4).AddComponent<Animator>();
		// With true, each of these images gets a 2 by 1 box and starts inactive at (-10,0), the
		// reset position set below.
		packing.heart_toping_imgs = Hidden("heart_toping_imgs", -10, 0, true);
		packing.cube_toping_imgs = Hidden("cube_toping_imgs", -10, 0, true);
		packing.bar_toping_imgs = Hidden("bar_toping_imgs", -10, 0, true);
		packing.reset_position = V(-10, 0);
		packing.chocklate_destination_if_not_press = V(10, 0);
		// The belt runs from x -10 to x 10 along y 0 and crosses the 2 by 2 trigger at x 0;
		// reached_point_if_press stops at x 4 instead.
		packing.reached_point_if_press = V(4, 0);
		// reset_position below is the same point, (0,-3), at which the packed object is created.
		var packed = Obj("packedChocklate", 0, -3, false).AddComponent<MovepackedChocklate>();
		packed.reset_position = V(0, -3);
		packed.reached_point = V(10, -3);
		packing.packedChocklate = packed.gameObject;
		packing.btnn_on = Obj("btnn_on", -6, -5, false);
		// btnn_on and btnn_off share (-6,-5), the spot of the btn_on button; only btnn_off starts
		// active.
		packing.btnn_off = Obj("btnn_off", -6, -5);
		packing.btn_on_arrow = Obj("btn_on_arrow", -6, -3);
		packing.btn_fiiling_arrow = Obj("btn_fiiling_arrow", 0, 6, false);
		packing.particle_effect = Obj("particle_effect", 8, -6, false);
		packing.next_btn = Button("next_scene", packing, 8, -7, false);
		Button("btn_on", packing, -6, -5);
		Wheels();
	}

	static void Finish()
	{
		AddCamera();
		var finish = Script<FinishSceneManager>("finish");
		finish.click_sound = Click(finish);
		Button("btn_rate", finish, -4, -3);
		Button("btn_reply", finish, 0, -3);
		Button("btn_home", finish, 4, -3);
	}

	static Vector3 V(float x, float y)
	{
		return new Vector3(x, y, 0);
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates whether or not a
	/// parent is given.
	/// </summary>
	static GameObject Obj(string name, float x, float y, bool active = true, GameObject parent = null)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = V(x, y);
		o.SetActive(active);
		return o;
	}

	static GameObject Box(string name, float x, float y, float width, float height, bool active = true, bool trigger = false, GameObject parent = null)
	{
		var o = Obj(name, x, y, active, parent);
		// Depth is 1; a Box is solid unless trigger is true.
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return o;
	}

	// Three hidden images, named with their index appended.
	static GameObject[] Hidden(string name, float x, float y, bool withCollider)
	{
		// For example, "cube_toping_imgs" gives cube_toping_imgs0, 1 and 2. All three start
		// inactive, and withCollider only decides whether each gets a 2 by 1 box.
		return Enumerable.Range(0, 3).Select(i => withCollider ? Box(name + i, x, y, 2, 1, false) : Obj(name + i, x, y, false)).ToArray();
	}

	static GameObject Button(string handler, Component script, float x, float y, bool active = true, GameObject parent = null)
	{
		var o = Box(handler, x, y, 2, 1, active, false, parent);
		// The object's name doubles as the sent method name, so a renamed button must match the
		// handler on its script's object.
		var item = o.AddComponent<tk2dUIItem>();
		item.sendTarget = script.gameObject;
		item.sendMethod = handler;
		return o;
	}

	static T Script<T>(string name) where T : MonoBehaviour, new()
	{
		// At the origin and active; the caller fills the script's fields afterwards.
		return Obj(name, 0, 0).AddComponent<T>();
	}

	static tk2dSprite AnimatedSprite(string name, float x, float y)
	{
		var o = Obj(name, x, y);
		o.AddComponent<Animator>();
		// Returns the sprite, not the object; callers that need the object take .gameObject, as
		// GrindBeans does.
		return o.AddComponent<tk2dSprite>();
	}

	static AudioClip Click(Component script)
	{
		script.gameObject.AddComponent<AudioSource>();
		return new AudioClip { name = "click" };
	}

	static void Path(Component script, string name, params Vector3[] nodes)
	{
		// Each call adds another iTweenPath to the same object, so one script's object can hold
		// several named paths.
		var path = script.gameObject.AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes = nodes;
	}

	static void AddCamera()
	{
		var camera = Obj("camera", 0, 0);
		// Obj places every object at z 0, so the camera is moved back to z -10 afterwards.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	static void Wheels()
	{
		var wheels = Obj("wheels", 0, -6);
		wheels.AddComponent<Animator>();
		wheels.AddComponent<wheelsanimationcontroller>();
	}

	// The item that a drag hides (NAME, with a collider) and the icon that the pointer drags
	// (NAME_icon): two objects, as hiding the dragged object itself would end the drag.
	static void Draggable(string name, GameObject container)
	{
		var at = container.transform.position;
		// Both objects are children of the container and start at its world point. The item gets a
		// 2 by 2 box.
		var item = Box(name, at.x, at.y, 2, 2, parent: container).AddComponent<tk2dUIItem>();
		var icon = Obj(name + "_icon", at.x, at.y, parent: container);
		// The icon's drag component points at the item, linking the object that is dragged to the
		// object that is hidden.
		icon.AddComponent<tk2dUIDragItem_Custom>().uiItem = item;
		icon.AddComponent<DragWithIcon>();
	}
}
