/*
 * Checks that the control's Settings object forwards each change to the active graphics scene
 * immediately. It also checks that settings survive a switch between the GDI+ and OpenGL scenes
 * and that they serialize and clone independently. The tests read the scene's properties and
 * fields directly after each assignment, with no redraw in between.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.GraphicsCore;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// No refresh runs between the assignments and the reads, so each property write must push
		/// its value into the scene as it happens.
		/// </summary>
		[Fact]
		public void EachSettingReachesTheDeviceAtOnce()
		{
			ChartControlBase control = new ChartControlBase(null);
			Settings settings = control.Settings;

			settings.Scale2DObjects = 2.5f;
			settings.EnableJittering = true;
			settings.JitteringDeviation = 0.5f;
			settings.EnableAntialiasing = false;
			settings.CacheSelectionRendering = false;
			settings.RenderLargeBitmapsOnPortions = false;
			settings.SourceFactor = 3;
			settings.DestinationFactor = 4;

			GraphicsDeviceBase device = control.m_ChartControlScene;
			Assert.Equal(2.5f, device.Scale2DObjects);
			Assert.True(device.EnableJittering);
			Assert.Equal(0.5f, device.JitteringDeviation);
			Assert.False(device.EnableAntialiasing);
			Assert.False(device.CacheSelectionRendering);
			Assert.False(device.RenderLargeBitmapsOnPortions);
			Assert.Equal(3, device.m_nSourceFactor);
			Assert.Equal(4, device.m_nDestinationFactor);
		}

		[Fact]
		public void JitteringStepsClampTo1Through16()
		{
			ChartControlBase control = new ChartControlBase(null);

			// Values above the range are stored as 16 on the scene.
			control.Settings.JitteringSteps = 40;
			Assert.Equal(16, control.m_ChartControlScene.JitteringSteps);
			// Values below the range become 1 on both the Settings object and the scene, so the
			// clamp happens in Settings itself.
			control.Settings.JitteringSteps = 0;
			Assert.Equal(1, control.Settings.JitteringSteps);
			Assert.Equal(1, control.m_ChartControlScene.JitteringSteps);
		}

		[Fact]
		public void RenderDeviceSwapsTheDeviceKeepingTheSettings()
		{
			ChartControlBase control = new ChartControlBase(null);
			Assert.IsType<SceneGDI>(control.m_ChartControlScene);
			control.Settings.JitteringSteps = 7;

			// Changing the device replaces the scene with an object of the other type. Each new
			// scene must receive the stored settings, or the 7 would be lost.
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			Assert.IsType<SceneGL>(control.m_ChartControlScene);
			Assert.Equal(7, control.m_ChartControlScene.JitteringSteps);

			control.Settings.RenderDevice = RenderDevice.GDIPlus;
			Assert.IsType<SceneGDI>(control.m_ChartControlScene);
			Assert.Equal(7, control.m_ChartControlScene.JitteringSteps);
		}

		/// <summary>
		/// Resizing the form alone is not what the test relies on. The size is read again after a
		/// surface-related setting changes, and the scene is expected to take the host form's
		/// current client size.
		/// </summary>
		[Fact]
		public void SurfaceChangesReinitialiseTheDeviceOnTheOuterControl()
		{
			using (Form form = new Form())
			{
				form.ClientSize = new System.Drawing.Size(320, 200);
				// The control is created on a real form, so its first scene size is the form's 320
				// by 200 client area.
				ChartControlBase control = new ChartControlBase(form);
				Assert.Equal(new System.Drawing.Size(320, 200), control.m_ChartControlScene.m_Size);

				form.ClientSize = new System.Drawing.Size(500, 250);
				control.Settings.TransparentBackground = true;
				Assert.Equal(new System.Drawing.Size(500, 250), control.m_ChartControlScene.m_Size);
				Assert.True(control.m_ChartControlScene.TransparentBackground);

				form.ClientSize = new System.Drawing.Size(200, 100);
				// Switching the render surface also rebuilds the scene with the new 200 by 100
				// size.
				control.Settings.RenderSurface = TargetRenderSurface.Bitmap;
				Assert.Equal(new System.Drawing.Size(200, 100), control.m_ChartControlScene.m_Size);
			}
		}

		[Fact]
		public void SettingsRoundTripAndCloneIndependently()
		{
			ChartControlBase control = new ChartControlBase(null);
			control.Settings.JitteringSteps = 5;
			control.Settings.Scale2DObjects = 3f;
			control.Settings.RenderSurface = TargetRenderSurface.Bitmap;

			// A binary round trip must keep the jitter steps, the scale and the chosen render
			// surface.
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, control.Settings);
			stream.Position = 0;
			Settings copy = (Settings)formatter.Deserialize(stream);
			Assert.Equal(5, copy.JitteringSteps);
			Assert.Equal(3f, copy.Scale2DObjects);
			Assert.Equal(TargetRenderSurface.Bitmap, copy.RenderSurface);

			// The clone is detached. Changing it leaves both the original Settings and the live
			// scene at 5.
			Settings clone = (Settings)control.Settings.Clone();
			clone.JitteringSteps = 9;
			Assert.Equal(5, control.Settings.JitteringSteps);
			Assert.Equal(5, control.m_ChartControlScene.JitteringSteps);
		}
	}
}
