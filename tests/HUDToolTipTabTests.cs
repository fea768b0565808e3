/*
 * Tests for the HUD layer. A scripted run checks that the inventory panel's tooltip appears only
 * after a long enough hover, fades fully in, and goes away once the pointer leaves. Direct
 * component tests cover four things: how a Viewport collects items and walks up to parent HUDs,
 * pointer hit tests and HUD switching, ToolTip wrapping against its character limit, and
 * TabControl adding or dropping its GraphicRaycaster as interactive tabs come and go. Tests that
 * build objects call EngineHost.frame before asserting, so the components' start-up code has run.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using framework.ui;
using framework.ui.hud;
using framework.ui.huditems;
using framework.utilities.extensions;
using Xunit;
using static Example.Project;

namespace Tests {
	/// <summary>
	/// Tab that counts OnClick calls, so the tab test can tell whether a press actually reached the
	/// click handler; the tab template carries it.
	/// </summary>
	public class ClickCountingTab : Tab {
		public int clicks;
		protected override void OnClick(PointerEventData eventData) => clicks++;
	}

	public class HUDToolTipTabTests {
		[Fact]
		public void HoveringTheInventoryPanelFadesItsToolTipInAndLeavingHidesIt() {
			// The first hover at (1700, 100) lasts only wait 10 before the pointer moves away; the
			// second lasts wait 45 and is followed by shows of the tip, its header and its
			// content; the last show comes after leaving again.
			string output = ExampleRun.run(ExampleRun.OPENING + "; mouse 1700 100; wait 10; mouse 1000 500; wait 30; show ToolTip" +
				"; mouse 1700 100; wait 45; show ToolTip; show Header; show Content; mouse 1000 500; show ToolTip");
			// Finds the echo of a command in the output, starting at from; passing the previous
			// index plus one reaches the second and third echoes of the same command.
			int after(string command, int from = 0) => output.IndexOf("> " + command, from);
			// early, shown and hidden are the three "show ToolTip" echoes in order, so the text
			// between two of them is one show's printout.
			int early = after("show ToolTip"), shown = after("show ToolTip", early + 1), hidden = after("show ToolTip", shown + 1);
			// Left before the delay: never shown.
			Assert.DoesNotContain("\nToolTip (", output.Substring(early, shown - early));
			// Taken from the second show; alpha=1 means the fade-in has finished after the longer
			// hover.
			string tip = ExampleRun.objectBlock(output, "ToolTip", shown);
			Assert.Contains("CanvasGroup alpha=1", tip);
			Assert.Contains("TextMeshProUGUI \"Inventory\"", ExampleRun.objectBlock(output, "Header", shown));
			Assert.Contains("TextMeshProUGUI \"i opens it", ExampleRun.objectBlock(output, "Content", shown));
			// Everything after the last echo is the printout of the show made once the pointer
			// left.
			Assert.DoesNotContain("\nToolTip (", output.Substring(hidden));
			Assert.DoesNotContain("error", output);
		}

		[Fact]
		public void ViewportCollectsItemsFindsParentHUDsAndShowsOnlyItsOwnHidableHUDs() {
			Play.fresh();
			var warnings = new List<string>();
			// Warnings are collected to check the message that enableHUD logs for a HUD the
			// viewport does not own.
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
			GameObject root = new GameObject("Viewport", typeof(GraphicRaycaster), typeof(Viewport));
			Viewport viewport = root.GetComponent<Viewport>();
			// The tree is Viewport > Panel (HUD) > Plain > Deep, where only Deep has an Image and
			// Deep sits at (300, 300).
			GameObject panel = child(root, "Panel", Vector3.zero, typeof(EmptyHUD));
			GameObject deep = child(child(panel, "Plain", Vector3.zero), "Deep", new Vector3(300, 300, 0), typeof(RectTransform), typeof(Image));
			// Fixed is a HUD under the root that cannot be hidden; Outside is a HUD outside the
			// viewport's tree.
			GameObject fixedHUD = new GameObject("Fixed", typeof(EmptyHUD));
			set(fixedHUD.GetComponent<EmptyHUD>(), "CanBeHidden", false);
			fixedHUD.transform.SetParent(root.transform);
			HUD outside = new GameObject("Outside", typeof(EmptyHUD)).GetComponent<EmptyHUD>();
			// One frame lets the components' start-up code run, so the viewport gathers its items.
			EngineHost.frame();

			// Every plain object under a HUD becomes an EmptyHUDItem; getHUDFor climbs through them.
			Assert.Equal(4, viewport.Items.Length);
			// Deep was given no HUD item here, so finding one shows that the viewport added an
			// empty item to it.
			IHUDItem deepItem = deep.GetComponent<IHUDItem>();
			Assert.True(Viewport.isEmpty(deepItem));
			// getHUDFor climbs from Deep through Plain to Panel, from Panel to the viewport, and
			// finds nothing above the viewport.
			Assert.Same(panel.GetComponent<HUD>(), Viewport.getHUDFor(deepItem));
			Assert.Same(viewport, Viewport.getHUDFor(panel.GetComponent<HUD>()));
			Assert.Null(Viewport.getHUDFor(viewport));
			Assert.Null(viewport.Control.Parent);
			// (320, 280) lies on Deep's rect around (300, 300), while (400, 280) is 100 to its
			// right and falls outside.
			Assert.True(Viewport.isItemUnderPointer(viewport, 320, 280));
			Assert.False(Viewport.isItemUnderPointer(viewport, 400, 280));

			// disableAll deactivates the hidable Panel; Fixed has CanBeHidden false, stays on and
			// becomes the active HUD.
			viewport.disableAll();
			Assert.False(panel.activeSelf);
			Assert.Same(fixedHUD.GetComponent<HUD>(), viewport.ActiveHUD);
			viewport.enableHUD(panel.GetComponent<HUD>());
			Assert.Same(panel.GetComponent<HUD>(), viewport.ActiveHUD);

			// Outside is not among the viewport's HUDs, so the expected result is only a warning
			// naming its instance id.
			viewport.enableHUD(outside);
			Assert.Contains($"No HUD with id: {outside.GetInstanceID()} was found", warnings);
		}

		[Fact]
		public void ToolTipWrapsOnlyPastItsLimitAndHidesAnEmptyHeader() {
			Play.fresh();
			// Private fields are set by reflection before the first setText, which reads them.
			ToolTip tip = new GameObject("Tip", typeof(RectTransform), typeof(ToolTip)).GetComponent<ToolTip>();
			set(tip, "HeaderField", new GameObject("Header", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
			set(tip, "ContentField", new GameObject("Content", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
			set(tip, "CharacterWrapLimit", 10);
			// "ten chars!" is exactly 10 characters, equal to the limit, so the layout element
			// that wraps stays off; with no header given, the header object is inactive.
			tip.setText("ten chars!");
			Assert.False(tip.LayoutElement.enabled);
			Assert.False(tip.Header.gameObject.activeSelf);
			// The 13-character header passes the limit of 10 even though the 5-character content
			// does not, so wrapping turns on and the header shows.
			tip.setText("short", "a long header");
			Assert.True(tip.LayoutElement.enabled);
			Assert.True(tip.Header.gameObject.activeSelf);
			// The hidden header's old text does not count.
			tip.setText("short");
			Assert.False(tip.LayoutElement.enabled);
		}

		[Fact]
		public void TabControlKeepsItsRaycasterWhileATabHoversOrClicks() {
			Play.fresh();
			// Play (Application.isPlaying) in a scene of its own that is also the boot level.
			var boot = asset<framework.core.Level>("Tabs", l => l.SceneName = "Tabs");
			// The settings resource names the Tabs level as its BootLevel, so playing the Tabs
			// scene plays the boot level itself.
			EngineHost.registerResource(framework.core.settings.SceneSetupSettings.SCENE_SETUP_SETTINGS_RESOURCE_PATH, asset<framework.core.settings.SceneSetupSettings>("Settings", s => set(s, "BootLevel", boot)));
			// The scene builds an EventSystem, which pointer hover and click need to reach the
			// tab.
			EngineHost.registerScene("Tabs", () => new GameObject("EventSystem", typeof(EventSystem)));
			EngineHost.play("Tabs");
			// The template tab is hoverable but not yet clickable.
			GameObject template = EngineHost.prefab("Template", go => go.AddComponent<ClickCountingTab>().Hoverable = true);
			GameObject strip = new GameObject("Strip");
			// The strip stays inactive while the private TabData and TabTemplate are set, so the
			// control's start-up code, which runs on activation, builds the "Map" tab from them.
			strip.SetActive(false);
			set(strip.AddComponent<TabControl>(), "TabData", new[] { new TabData { Name = "Map" } });
			set(strip.GetComponent<TabControl>(), "TabTemplate", template);
			strip.SetActive(true);
			TabControl control = strip.GetComponent<TabControl>();
			var map = strip.GetComponentInChildren<ClickCountingTab>();
			// A hoverable tab alone is enough for the control to carry a raycaster.
			Assert.NotNull(strip.GetComponent<GraphicRaycaster>());
			Color initial = map.color;

			EngineHost.setMousePosition(10, 10);
			EngineHost.pressKey("mouse0");
			EngineHost.frame();
			// The pointer at (10, 10) is over the tab, so hovering lightens its colour, while the
			// press counts no click because Clickable is still false.
			Assert.Equal(initial.lighter(), map.color);
			Assert.Equal(0, map.clicks);
			map.Clickable = true;
			// The button is released and pressed again so that a new press arrives after Clickable
			// was set.
			EngineHost.releaseKey("mouse0");
			EngineHost.frame();
			EngineHost.pressKey("mouse0");
			EngineHost.frame();
			Assert.Equal(1, map.clicks);

			// Without an interactive tab the raycaster goes; an interactive one brings it back.
			Assert.True(control.removeTab(map));
			// The raycaster's absence is checked only after a frame has passed since the removal.
			EngineHost.frame();
			Assert.Null(strip.GetComponent<GraphicRaycaster>());
			// A tab with neither hover nor click adds no raycaster and is no raycast target until
			// Clickable is set.
			Tab plain = Tab.create(strip.transform, new TabData { Name = "Plain" });
			control.addTab(plain);
			Assert.Null(strip.GetComponent<GraphicRaycaster>());
			Assert.False(plain.raycastTarget);
			plain.Clickable = true;
			Assert.True(plain.raycastTarget);
			// Adding the hoverable Map tab back brings the raycaster back.
			control.addTab(map);
			Assert.NotNull(strip.GetComponent<GraphicRaycaster>());
		}
	}
}
