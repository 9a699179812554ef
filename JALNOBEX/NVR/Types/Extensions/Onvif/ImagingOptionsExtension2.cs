/*
 * Converts camera imaging capability descriptions in both directions between the application's
 * common option model and the ONVIF ImagingOptions20 contract type. ToImageOnvif and
 * ToImageCommonType are the entry points: each copies the top-level sections and hands every
 * sub-block (backlight, exposure, focus, white balance, wide dynamic range, image stabilization,
 * day/night) to a private converter in this class, while plain ranges go through
 * ToOnvif/ToCommonType extension overloads. On the common side allowed modes are combined into one
 * flag enum value; on the ONVIF side they are arrays, so most converters either walk the enum's
 * defined members with HasFlag or OR array items together. Options that ONVIF nests in Extension,
 * Extension2 and Extension3 objects are reached through Verify helpers that build that chain on
 * demand, and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.NVR.Types.Extensions;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
	using Common = JALNOBEX.Common;

	public static class ImagingOptionsExtension2
	{

		/// <summary>
		/// Returns imgOptions.Extension, creating and attaching an empty one first when it is null,
		/// so callers can set a member without checking. It changes the object passed in, and
		/// imgOptions itself must not be null.
		/// </summary>
		private static ImagingOptions20Extension VerifyImagingOptions20Extension(ImagingOptions20 imgOptions)
		{
			if (imgOptions.Extension == null)
			{
				imgOptions.Extension = new ImagingOptions20Extension();
			}

			return imgOptions.Extension;
		}

		/// <summary>
		/// Goes one level deeper: the helper above ensures Extension exists, then
		/// Extension.Extension is created if missing. Called on a bare ImagingOptions20, it
		/// therefore leaves both levels populated.
		/// </summary>
		private static ImagingOptions20Extension2 VerifyImagingOptions20Extension2(ImagingOptions20 imgOptions)
		{
			ImagingOptions20Extension ext = VerifyImagingOptions20Extension(imgOptions);

			if (ext.Extension == null)
			{
				ext.Extension = new ImagingOptions20Extension2();
			}

			return ext.Extension;
		}

		/// <summary>
		/// Ensures the full Extension, Extension2, Extension3 chain and returns the innermost
		/// object. Repeated calls return the same instance, which is why the Extension 3 block in
		/// ToImageOnvif can call it once per option and still have every option land in one shared
		/// object.
		/// </summary>
		private static ImagingOptions20Extension3 VerifyImagingOptions20Extension3(ImagingOptions20 imgOptions)
		{
			ImagingOptions20Extension2 ext = VerifyImagingOptions20Extension2(imgOptions);

			if (ext.Extension == null)
			{
				ext.Extension = new ImagingOptions20Extension3();
			}

			return ext.Extension;
		}

		/// <summary>
		/// Converts the <see cref="Common.Types.Options.ImagingOptions"/> object to the <see cref="JALNOBEX.Onvif.Contract.Types.ImagingOptions20"/> object.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		public static ImagingOptions20 ToImageOnvif(this Common.Types.Options.ImagingOptions options)
		{
			// A null source yields null rather than an empty ImagingOptions20.
			if (options == null)
				return null;

			// Each sub-block converter returns null for a null input, so absent sections stay
			// absent. The visual settings use null-conditional access, so a missing VisualSettings
			// or a missing single setting leaves that ONVIF range null.
			ImagingOptions20 imageOpts = new ImagingOptions20()
			{
				BacklightCompensation = options.BacklightCompensation.ToOnvif(),
				Exposure = options.Exposure.ToOnvif(),
				Focus = options.Focus.ToOnvif(),
				WhiteBalance = options.WhiteBalance.ToOnvif(),
				WideDynamicRange = options.WideDynamicRange.ToOnvif(),
				Brightness = options.VisualSettings?.Brightness?.ToOnvif(),
				ColorSaturation = options.VisualSettings?.ColorSaturation?.ToOnvif(),
				Contrast = options.VisualSettings?.Contrast?.ToOnvif(),
				Sharpness = options.VisualSettings?.Sharpness?.ToOnvif()
			};

			IrCutFilterAutoAdjustmentOptions irCutFilterAutoAdjustmentOptions;
			IrCutFilterMode[] irCutFilterModes;
			// Day/night data is split in two: the auto-adjustment part belongs in Extension2,
			// while the mode list is a top-level ONVIF member, hence the two out parameters.
			ToOnvif(options.DayNight, out irCutFilterAutoAdjustmentOptions, out irCutFilterModes);
			// IrCutFilterModes stays null when DayNight is null or its IRCutFilterModes has no
			// value; otherwise it is the array built by the mode converter.
			imageOpts.IrCutFilterModes = irCutFilterModes;

			// The stabilization converter returns null both for a missing source and for one with
			// neither Level nor Mode, so an empty common object does not force an Extension to be
			// created.
			ImageStabilizationOptions imgStabOptions = options.ImageStabilization.ToOnvif();
			// Extension is created whenever either value exists, because Extension2 hangs off it.
			// When only auto-adjustment data is present, Extension.ImageStabilization is simply
			// assigned null.
			if (imgStabOptions != null || irCutFilterAutoAdjustmentOptions != null)
			{
				VerifyImagingOptions20Extension(imageOpts).ImageStabilization = imgStabOptions;

				if (irCutFilterAutoAdjustmentOptions != null)
				{
					// Extension2 is created only when there is auto-adjustment data; the Verify
					// call reuses the Extension made just above.
					VerifyImagingOptions20Extension2(imageOpts).IrCutFilterAutoAdjustment = irCutFilterAutoAdjustmentOptions;
				}
			}



			#region Extension 3

			// Each of the three blocks calls the Extension3 helper on its own; the helper builds
			// the chain on first use, including Extension and Extension2 if the steps above did
			// not, and returns the same object afterwards. The ONVIF Level here is a bool, so the
			// common level range is reduced to whether it exists: a range of 0..5 becomes true and
			// its bounds are dropped.
			if (options.Defogging != null)
			{
				VerifyImagingOptions20Extension3(imageOpts).DefoggingOptions = new DefoggingOptions
				{
					Level = options.Defogging.Level != null,
					Mode = options.Defogging.Mode
				};
			}

			// Noise reduction carries no mode on either side here, only the level flag.
			if (options.NoiseReduction != null)
			{
				VerifyImagingOptions20Extension3(imageOpts).NoiseReductionOptions = new NoiseReductionOptions
				{
					Level = options.NoiseReduction.Level != null
				};
			}

			if (options.ToneCompensation != null)
			{
				VerifyImagingOptions20Extension3(imageOpts).ToneCompensationOptions = new ToneCompensationOptions
				{
					Level = options.ToneCompensation.Level != null,
					Mode = options.ToneCompensation.Mode
				};
			}
			#endregion


			return imageOpts;
		}

		/// <summary>
		/// Converts the <see cref="ImagingOptions20"/> object to the <see cref="JALNOBEX.Common.Types.Options.ImagingOptions"/> object.
		/// </summary>
		/// <param name="imgOptions">The img options.</param>
		/// <returns></returns>
		public static Common.Types.Options.ImagingOptions ToImageCommonType(this ImagingOptions20 imgOptions)
		{
			// Null in, null out, matching ToImageOnvif.
			if (imgOptions == null)
				return null;

			// The five sub-blocks convert independently, and each converter returns null for a
			// null input.
			Common.Types.Options.ImagingOptions imageOpts = new Common.Types.Options.ImagingOptions()
			{
				BacklightCompensation = imgOptions.BacklightCompensation.ToCommonType(),
				Exposure = imgOptions.Exposure.ToCommonType(),
				Focus = imgOptions.Focus.ToCommonType(),
				WhiteBalance = imgOptions.WhiteBalance.ToCommonType(),
				WideDynamicRange = imgOptions.WideDynamicRange.ToCommonType()
			};

			// VisualSettings is created only when at least one of the four ONVIF ranges exists;
			// the null ones are still passed to their converters, so the object can hold a mix of
			// set and unset ranges.
			if (imgOptions.Brightness != null || imgOptions.ColorSaturation != null || imgOptions.Contrast != null || imgOptions.Sharpness != null)
			{
				imageOpts.VisualSettings = new Common.Types.Options.VisualSettingsOptions();
				imageOpts.VisualSettings.Brightness = imgOptions.Brightness.ToCommonType();
				imageOpts.VisualSettings.ColorSaturation = imgOptions.ColorSaturation.ToCommonType();
				imageOpts.VisualSettings.Contrast = imgOptions.Contrast.ToCommonType();
				imageOpts.VisualSettings.Sharpness = imgOptions.Sharpness.ToCommonType();
			}

			// Every level below Extension is optional, hence the null-conditional chains that
			// follow.
			if (imgOptions.Extension != null)
			{
				if (imgOptions.Extension.ImageStabilization != null)
				{
					imageOpts.ImageStabilization = imgOptions.Extension.ImageStabilization.ToCommonType();
				}

				// The auto-adjustment block becomes the initial DayNight object; the IR cut filter
				// modes are merged into it further down.
				if (imgOptions.Extension.Extension?.IrCutFilterAutoAdjustment != null)
				{
					imageOpts.DayNight = ToCommonType(imgOptions.Extension.Extension.IrCutFilterAutoAdjustment);
				}

				// The ONVIF bools cannot carry bounds, so a true Level is rebuilt as a fixed 0..1
				// range and false becomes null. A common range of 0..5 sent through ToImageOnvif
				// and back therefore returns as 0..1.
				if (imgOptions.Extension.Extension?.Extension != null)
				{
					var ext = imgOptions.Extension.Extension.Extension;

					if (ext.DefoggingOptions != null)
					{
						imageOpts.Defogging = new Common.Types.Options.DefoggingOptions
						{
							Level = ext.DefoggingOptions.Level ? new Common.Types.FloatRange(0f, 1f) : null,
							Mode = ext.DefoggingOptions.Mode
						};
					}

					if (ext.NoiseReductionOptions != null)
					{
						imageOpts.NoiseReduction = new Common.Types.Options.NoiseReductionOptions
						{
							Level = ext.NoiseReductionOptions.Level ? new Common.Types.FloatRange(0f, 1f) : null
						};
					}

					if (ext.ToneCompensationOptions != null)
					{
						imageOpts.ToneCompensation = new Common.Types.Options.ToneCompensationOptions
						{
							Level = ext.ToneCompensationOptions.Level ? new Common.Types.FloatRange(0f, 1f) : null,
							Mode = ext.ToneCompensationOptions.Mode
						};
					}
				}
			}

			// This must run after the extension handling: if auto-adjustment already created
			// DayNight, the modes are added to that object instead of replacing it; otherwise a
			// fresh DayNight holding only the modes is made. An empty array still enters this
			// branch, and its converter gives null, leaving DayNight present but with no modes.
			if (imgOptions.IrCutFilterModes != null)
			{
				if (imageOpts.DayNight == null)
				{
					imageOpts.DayNight = new Common.Types.Options.DayNightOptions();
				}

				imageOpts.DayNight.IRCutFilterModes = imgOptions.IrCutFilterModes.ToCommonType();
			}

			return imageOpts;
		}

		/// <summary>
		/// Builds a DayNightOptions from the ONVIF auto-adjustment block, copying only the parts
		/// that are present; a null input returns null.
		/// </summary>
		private static Common.Types.Options.DayNightOptions ToCommonType(IrCutFilterAutoAdjustmentOptions irCutFilterAutoAdjustmentOptions)
		{
			Common.Types.Options.DayNightOptions dayNightOptions = null;

			if (irCutFilterAutoAdjustmentOptions != null)
			{
				dayNightOptions = new Common.Types.Options.DayNightOptions();

				if (irCutFilterAutoAdjustmentOptions.BoundaryType != null)
				{
					dayNightOptions.BoundaryType = irCutFilterAutoAdjustmentOptions.BoundaryType;
				}
				// BoundaryOffset is read only when BoundaryOffsetSpecified is set. A true flag
				// becomes the fixed range -1..1 and false becomes null, so bounds set on the
				// common side before conversion are not kept.
				if (irCutFilterAutoAdjustmentOptions.BoundaryOffsetSpecified)
				{
					dayNightOptions.BoundaryOffset = irCutFilterAutoAdjustmentOptions.BoundaryOffset ? new Common.Types.FloatRange(-1, 1) : null;
				}
				// Min and Max are copied field by field into a new range object, so the result
				// does not share the ONVIF range instance.
				if (irCutFilterAutoAdjustmentOptions.ResponseTimeRange != null)
				{
					dayNightOptions.ResponseTimeRange = new Common.Types.DurationRange();
					dayNightOptions.ResponseTimeRange.Max = irCutFilterAutoAdjustmentOptions.ResponseTimeRange.Max;
					dayNightOptions.ResponseTimeRange.Min = irCutFilterAutoAdjustmentOptions.ResponseTimeRange.Min;
				}
			}

			return dayNightOptions;
		}

		/// <summary>
		/// Inverse of the method above, with two outputs because ONVIF keeps the modes outside the
		/// auto-adjustment block. Both outputs start as null and stay null for any part without
		/// data; an auto-adjustment object is made only when boundary or response-time data exists.
		/// </summary>
		private static void ToOnvif(Common.Types.Options.DayNightOptions dayNightOptions, out IrCutFilterAutoAdjustmentOptions irCutFilterAutoAdjustmentOptions, out IrCutFilterMode[] irCutFilterMode)
		{
			irCutFilterAutoAdjustmentOptions = null;
			irCutFilterMode = null;

			if (dayNightOptions == null)
			{
				return;
			}

			if (dayNightOptions.BoundaryOffset != null || dayNightOptions.BoundaryType != null)
			{
				irCutFilterAutoAdjustmentOptions = new IrCutFilterAutoAdjustmentOptions();

				// BoundaryOffsetSpecified and BoundaryOffset receive the same value: the offset is
				// marked present and true exactly when a common offset range exists, and its
				// bounds are not carried over.
				irCutFilterAutoAdjustmentOptions.BoundaryOffsetSpecified = dayNightOptions.BoundaryOffset != null;
				irCutFilterAutoAdjustmentOptions.BoundaryOffset = dayNightOptions.BoundaryOffset != null;
				if (dayNightOptions.BoundaryType != null)
				{
					irCutFilterAutoAdjustmentOptions.BoundaryType = dayNightOptions.BoundaryType;
				}
			}

			if (dayNightOptions.ResponseTimeRange != null)
			{
				// Response-time data alone is enough to create the auto-adjustment object; one
				// already made for boundary data is reused.
				if (irCutFilterAutoAdjustmentOptions == null)
				{
					irCutFilterAutoAdjustmentOptions = new IrCutFilterAutoAdjustmentOptions();
				}

				irCutFilterAutoAdjustmentOptions.ResponseTimeRange = new DurationRange();
				irCutFilterAutoAdjustmentOptions.ResponseTimeRange.Max = dayNightOptions.ResponseTimeRange.Max;
				irCutFilterAutoAdjustmentOptions.ResponseTimeRange.Min = dayNightOptions.ResponseTimeRange.Min;
			}

			// IRCutFilterModes is a nullable flag value; with no value the modes output stays null
			// rather than becoming an empty array.
			if (dayNightOptions.IRCutFilterModes.HasValue)
			{
				irCutFilterMode = dayNightOptions.IRCutFilterModes.ToOnvif();
			}
		}

		/// <summary>
		/// Expands a flag value into an ONVIF array by testing each defined member of the common
		/// enum with HasFlag, so the array follows the order of Enum.GetValues, which is value
		/// order. For example OFF|AUTO gives both ONVIF members in that order. A null input gives
		/// an empty array, not null. HasFlag is true for a member whose value is zero whatever the
		/// input, and any defined member outside the three cases throws.
		/// </summary>
		public static IrCutFilterMode[] ToOnvif(this Common.Types.InfraredCutFilterMode? modes)
		{
			List<IrCutFilterMode> sm = new List<IrCutFilterMode>();

			if (modes != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.InfraredCutFilterMode)))
				{
					if (modes.Value.HasFlag((Common.Types.InfraredCutFilterMode)mask))
					{
						switch ((Common.Types.InfraredCutFilterMode)mask)
						{
							case Common.Types.InfraredCutFilterMode.OFF:
								sm.Add(IrCutFilterMode.OFF);
								break;
							case Common.Types.InfraredCutFilterMode.ON:
								sm.Add(IrCutFilterMode.ON);
								break;
							case Common.Types.InfraredCutFilterMode.AUTO:
								sm.Add(IrCutFilterMode.AUTO);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(IrCutFilterMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			return sm.ToArray();
		}

		/// <summary>
		/// Folds an ONVIF array into one flag value. Null or empty input returns null, so "no
		/// modes" stays distinct from any combination; [ON, AUTO] gives ON|AUTO, and a repeated
		/// member adds nothing. The AUTO seed is always overwritten, or the default branch throws.
		/// </summary>
		public static Common.Types.InfraredCutFilterMode? ToCommonType(this IrCutFilterMode[] modes)
		{
			Common.Types.InfraredCutFilterMode? option = null;

			if (modes != null)
			{
				foreach (var m in modes)
				{
					Common.Types.InfraredCutFilterMode newMode = Common.Types.InfraredCutFilterMode.AUTO;

					switch (m)
					{
						case IrCutFilterMode.OFF:
							newMode = Common.Types.InfraredCutFilterMode.OFF;
							break;
						case IrCutFilterMode.ON:
							newMode = Common.Types.InfraredCutFilterMode.ON;
							break;
						case IrCutFilterMode.AUTO:
							newMode = Common.Types.InfraredCutFilterMode.AUTO;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.InfraredCutFilterMode)}' does not have a value of '{m}'.");
					}

					// The first member is assigned directly, because OR with a null nullable value
					// stays null; later members are OR-ed in.
					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return option;
		}
		#region Image Stabilization Options


		/// <summary>
		/// Converts ONVIF stabilization options. Unlike the reverse converter, it returns a
		/// non-null object even when Level and Mode are both missing. Level bounds are copied into
		/// a new FloatRange, and the Mode array is OR-ed into a flag value, with EXTENDED mapped to
		/// Extended.
		/// </summary>
		private static Common.Types.Options.ImageStabilizationOptions ToCommonType(this ImageStabilizationOptions options)
		{
			if (options == null)
				return null;

			Common.Types.Options.ImageStabilizationOptions txOptions = new Common.Types.Options.ImageStabilizationOptions();
			if (options.Level != null)
			{
				txOptions.Level = new Common.Types.FloatRange();
				txOptions.Level.Max = options.Level.Max;
				txOptions.Level.Min = options.Level.Min;
			}

			if (options.Mode != null)
			{
				foreach (ImageStabilizationMode mode in options.Mode)
				{
					Common.Types.Options.ImageStabilizationMode newMode = Common.Types.Options.ImageStabilizationMode.OFF;

					switch (mode)
					{
						case ImageStabilizationMode.OFF:
							newMode = Common.Types.Options.ImageStabilizationMode.OFF;
							break;
						case ImageStabilizationMode.ON:
							newMode = Common.Types.Options.ImageStabilizationMode.ON;
							break;
						case ImageStabilizationMode.AUTO:
							newMode = Common.Types.Options.ImageStabilizationMode.AUTO;
							break;
						case ImageStabilizationMode.EXTENDED:
							newMode = Common.Types.Options.ImageStabilizationMode.Extended;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(ImageStabilizationMode)}' does not have a value of '{mode}'.");
					}

					// OR-ing onto a null Mode would keep it null, so the first member is assigned
					// directly.
					txOptions.Mode = txOptions.Mode.HasValue ? txOptions.Mode | newMode : newMode;
				}
			}

			return txOptions;
		}

		/// <summary>
		/// Returns null for a null input and also for an object with neither Level nor Mode, which
		/// lets ToImageOnvif skip creating an Extension. Modes are expanded by walking the enum's
		/// defined members with HasFlag, in value order.
		/// </summary>
		private static ImageStabilizationOptions ToOnvif(this Common.Types.Options.ImageStabilizationOptions options)
		{
			if (options == null)
				return null;
			else if (options.Level == null && options.Mode == null)
				return null;

			ImageStabilizationOptions txOptions = new ImageStabilizationOptions();
			if (options.Level != null)
			{
				txOptions.Level = new FloatRange();
				txOptions.Level.Max = options.Level.Max;
				txOptions.Level.Min = options.Level.Min;
			}

			if (options.Mode != null)
			{
				List<ImageStabilizationMode> sm = new List<ImageStabilizationMode>();

				foreach (var mask in Enum.GetValues(typeof(Common.Types.Options.ImageStabilizationMode)))
				{
					if (options.Mode.Value.HasFlag((Common.Types.Options.ImageStabilizationMode)mask))
					{
						switch ((Common.Types.Options.ImageStabilizationMode)mask)
						{
							case Common.Types.Options.ImageStabilizationMode.OFF:
								sm.Add(ImageStabilizationMode.OFF);
								break;
							case Common.Types.Options.ImageStabilizationMode.ON:
								sm.Add(ImageStabilizationMode.ON);
								break;
							case Common.Types.Options.ImageStabilizationMode.AUTO:
								sm.Add(ImageStabilizationMode.AUTO);
								break;
							case Common.Types.Options.ImageStabilizationMode.Extended:
								sm.Add(ImageStabilizationMode.EXTENDED);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(ImageStabilizationMode)}' does not have a value of '{mask}'.");
						}
					}
				}

				// Mode is set only when a common Mode exists; otherwise the ONVIF Mode is left
				// unset.
				txOptions.Mode = sm.ToArray();
			}

			return txOptions;
		}
		#endregion

		#region Backlight Mode
		/// <summary>
		/// Folds the ONVIF mode array into a flag value, which is null when the array is null or
		/// empty, and converts Level through its range converter.
		/// </summary>
		private static Common.Types.Options.BacklightCompensationOptions ToCommonType(this BacklightCompensationOptions20 options)
		{
			if (options == null)
				return null;

			Common.Types.BacklightCompensationMode? modeOption = null;
			if (options.Mode != null)
			{
				foreach (BacklightCompensationMode mode in options.Mode)
				{
					// The OFF seed is overwritten in every branch that does not throw.
					Common.Types.BacklightCompensationMode newMode = Common.Types.BacklightCompensationMode.OFF;

					switch (mode)
					{
						case BacklightCompensationMode.OFF:
							newMode = Common.Types.BacklightCompensationMode.OFF;
							break;
						case BacklightCompensationMode.ON:
							newMode = Common.Types.BacklightCompensationMode.ON;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(BacklightCompensationMode)}' does not have a value of '{mode}'.");
					}

					modeOption = modeOption.HasValue ? modeOption | newMode : newMode;
				}
			}

			Common.Types.Options.BacklightCompensationOptions txOptions = new Common.Types.Options.BacklightCompensationOptions()
			{
				Level = options.Level.ToCommonType(),
				Mode = modeOption
			};



			return txOptions;
		}

		/// <summary>
		/// Unlike stabilization, this returns an object for any non-null input, and Mode is always
		/// an array, empty when the common Mode is null or matches no handled flag.
		/// </summary>
		private static BacklightCompensationOptions20 ToOnvif(this Common.Types.Options.BacklightCompensationOptions options)
		{
			if (options == null)
				return null;

			List<BacklightCompensationMode> sm = new List<BacklightCompensationMode>();

			if (options.Mode != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.BacklightCompensationMode)))
				{
					if (options.Mode.Value.HasFlag((Common.Types.BacklightCompensationMode)mask))
					{
						switch ((Common.Types.BacklightCompensationMode)mask)
						{
							case Common.Types.BacklightCompensationMode.OFF:
								sm.Add(BacklightCompensationMode.OFF);
								break;
							case Common.Types.BacklightCompensationMode.ON:
								sm.Add(BacklightCompensationMode.ON);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(BacklightCompensationMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			BacklightCompensationOptions20 txOptions = new BacklightCompensationOptions20()
			{
				Level = options.Level.ToOnvif(),
				Mode = sm.ToArray()
			};

			return txOptions;
		}
		#endregion

		#region Exposure
		/// <summary>
		/// The exposure fields map one to one: the Mode and Priority arrays become flag values
		/// through the ToImageCommonType overloads below, and the ranges go through their own
		/// converters.
		/// </summary>
		private static Common.Types.Options.ExposureOptions ToCommonType(this ExposureOptions20 options)
		{
			if (options == null)
				return null;

			Common.Types.Options.ExposureOptions expOptions = new Common.Types.Options.ExposureOptions()
			{
				Modes = options.Mode.ToImageCommonType(),
				Priorities = options.Priority.ToImageCommonType(),
				MinExposureTime = options.MinExposureTime.ToCommonType(),
				MaxExposureTime = options.MaxExposureTime.ToCommonType(),
				MinGain = options.MinGain.ToCommonType(),
				MaxGain = options.MaxGain.ToCommonType(),
				MinIris = options.MinIris.ToCommonType(),
				MaxIris = options.MaxIris.ToCommonType(),
				ExposureTime = options.ExposureTime.ToCommonType(),
				Gain = options.Gain.ToCommonType(),
				Iris = options.Iris.ToCommonType()
			};

			return expOptions;
		}

		/// <summary>
		/// Mirror of the method above; Mode and Priority become arrays that are empty, not null,
		/// when the common value is null.
		/// </summary>
		private static ExposureOptions20 ToOnvif(this Common.Types.Options.ExposureOptions options)
		{
			if (options == null)
				return null;

			ExposureOptions20 txOptions = new ExposureOptions20()
			{
				Mode = options.Modes.ToImageOnvif(),
				Priority = options.Priorities.ToImageOnvif(),
				MinExposureTime = options.MinExposureTime.ToOnvif(),
				MaxExposureTime = options.MaxExposureTime.ToOnvif(),
				MinGain = options.MinGain.ToOnvif(),
				MaxGain = options.MaxGain.ToOnvif(),
				MinIris = options.MinIris.ToOnvif(),
				MaxIris = options.MaxIris.ToOnvif(),
				ExposureTime = options.ExposureTime.ToOnvif(),
				Gain = options.Gain.ToOnvif(),
				Iris = options.Iris.ToOnvif()
			};

			return txOptions;
		}

		/// <summary>
		/// Turns the exposure flag value into an ONVIF array in enum value order; a null input
		/// yields an empty array.
		/// </summary>
		public static ExposureMode[] ToImageOnvif(this Common.Types.ExposureMode? modes)
		{
			List<ExposureMode> sm = new List<ExposureMode>();

			if (modes != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.ExposureMode)))
				{
					//The connection between Exposure Mode options in NVR SendAlarm
					//and exposure mode options of the receiving camera in SP10 is
					//interpreted wrongly, which then causes the operation to fail
					//With SP9, the default setting is CommonType.ExposureMode.NONE,
					//and the conversion will not go into any of the case statements.
					//This means that ExposureMode[] sm will remain empty, and the
					//Onvif Exposure Mode is not touched when we set last known good
					//parameters. 
					//With SP10, the default setting is now
					//CommonType.ExposureMode.AUTO, and will therefore run through
					//the conversion code, which tries to convert CommonType.ExposureMode.NONE
					//to ExposureMode.ENUM_ExposureMode_NONE, which looks like some sort
					//of Auto mode from the conversion method to throw an exception.
					//The solution is to ignore CommonType.ExposureMode.NONE in the
					//conversion, since this does not have a proper corresponding mode
					//in Dahua. The rest of the modes, AUTO and MANUAL, do have proper
					//corresponding modes in Dahua. 
					if (modes.Value.HasFlag((Common.Types.ExposureMode)mask))
					{
						switch ((Common.Types.ExposureMode)mask)
						{
							case Common.Types.ExposureMode.None:
								break;
							case Common.Types.ExposureMode.AUTO:
								sm.Add(ExposureMode.AUTO);
								break;
							case Common.Types.ExposureMode.MANUAL:
								sm.Add(ExposureMode.MANUAL);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.ExposureMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			return sm.ToArray();
		}

		/// <summary>
		/// Only AUTO and MANUAL are accepted here and anything else throws. Null or empty input
		/// returns null, and [AUTO, MANUAL] gives AUTO|MANUAL.
		/// </summary>
		public static Common.Types.ExposureMode? ToImageCommonType(this ExposureMode[] modes)
		{
			Common.Types.ExposureMode? option = null;

			if (modes != null)
			{
				foreach (var m in modes)
				{
					Common.Types.ExposureMode newMode = Common.Types.ExposureMode.AUTO;

					switch (m)
					{
						case ExposureMode.AUTO:
							newMode = Common.Types.ExposureMode.AUTO;
							break;
						case ExposureMode.MANUAL:
							newMode = Common.Types.ExposureMode.MANUAL;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.ExposureMode)}' does not have a value of '{m}'.");
					}

					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return option;
		}

		/// <summary>
		/// Same expansion for priorities: only FrameRate and LowNoise are handled, any other
		/// defined member that tests true throws, and a null input gives an empty array.
		/// </summary>
		public static ExposurePriority[] ToImageOnvif(this Common.Types.ExposurePriority? modes)
		{
			List<ExposurePriority> sm = new List<ExposurePriority>();

			if (modes != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.ExposurePriority)))
				{
					if (modes.Value.HasFlag((Common.Types.ExposurePriority)mask))
					{
						switch ((Common.Types.ExposurePriority)mask)
						{
							case Common.Types.ExposurePriority.FrameRate:
								sm.Add(ExposurePriority.FrameRate);
								break;
							case Common.Types.ExposurePriority.LowNoise:
								sm.Add(ExposurePriority.LowNoise);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.ExposurePriority)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			return sm.ToArray();
		}

		/// <summary>
		/// OR-folds the priorities; null or empty input returns null, so having no priority stays
		/// distinct from having one.
		/// </summary>
		public static Common.Types.ExposurePriority? ToImageCommonType(this ExposurePriority[] modes)
		{
			Common.Types.ExposurePriority? option = null;

			if (modes != null)
			{
				foreach (var m in modes)
				{
					Common.Types.ExposurePriority newMode = Common.Types.ExposurePriority.FrameRate;

					switch (m)
					{
						case ExposurePriority.FrameRate:
							newMode = Common.Types.ExposurePriority.FrameRate;
							break;
						case ExposurePriority.LowNoise:
							newMode = Common.Types.ExposurePriority.LowNoise;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.ExposurePriority)}' does not have a value of '{m}'.");
					}

					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return option;
		}
		#endregion

		#region Focus
		/// <summary>
		/// AutoFocusModes is folded into a flag value, while the speed and the near and far limit
		/// ranges go through their converters.
		/// </summary>
		private static Common.Types.Options.FocusOptions ToCommonType(this FocusOptions20 options)
		{
			if (options == null)
				return null;

			Common.Types.Options.FocusOptions expOptions = new Common.Types.Options.FocusOptions()
			{
				AutoFocusModes = options.AutoFocusModes.ToImageCommonType(),
				DefaultSpeed = options.DefaultSpeed.ToCommonType(),
				FarLimit = options.FarLimit.ToCommonType(),
				NearLimit = options.NearLimit.ToCommonType()
			};

			return expOptions;
		}

		private static FocusOptions20 ToOnvif(this Common.Types.Options.FocusOptions options)
		{
			if (options == null)
				return null;

			FocusOptions20 txOptions = new FocusOptions20()
			{
				AutoFocusModes = options.AutoFocusModes.ToImageOnvif(),
				DefaultSpeed = options.DefaultSpeed.ToOnvif(),
				FarLimit = options.FarLimit.ToOnvif(),
				NearLimit = options.NearLimit.ToOnvif()
			};

			return txOptions;
		}

		/// <summary>
		/// As in the exposure expansion, the None member adds nothing, so a value matching only
		/// None yields an empty array.
		/// </summary>
		public static AutoFocusMode[] ToImageOnvif(this Common.Types.AutoFocusMode? modes)
		{
			List<AutoFocusMode> sm = new List<AutoFocusMode>();

			if (modes != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.AutoFocusMode)))
				{
					if (modes.Value.HasFlag((Common.Types.AutoFocusMode)mask))
					{
						switch ((Common.Types.AutoFocusMode)mask)
						{
							case Common.Types.AutoFocusMode.None:
								break;
							case Common.Types.AutoFocusMode.AUTO:
								sm.Add(AutoFocusMode.AUTO);
								break;
							case Common.Types.AutoFocusMode.MANUAL:
								sm.Add(AutoFocusMode.MANUAL);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.AutoFocusMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			return sm.ToArray();
		}

		public static Common.Types.AutoFocusMode? ToImageCommonType(this AutoFocusMode[] modes)
		{
			Common.Types.AutoFocusMode? option = null;

			if (modes != null)
			{
				foreach (var m in modes)
				{
					// newMode has no initial value here; this compiles because every branch that
					// does not throw assigns it.
					Common.Types.AutoFocusMode newMode;

					switch (m)
					{
						case AutoFocusMode.AUTO:
							newMode = Common.Types.AutoFocusMode.AUTO;
							break;
						case AutoFocusMode.MANUAL:
							newMode = Common.Types.AutoFocusMode.MANUAL;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.AutoFocusMode)}' does not have a value of '{m}'.");
					}

					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return option;
		}
		#endregion

		#region White Balance
		/// <summary>
		/// The ONVIF YbGain and YrGain ranges are stored as CbGain and CrGain on the common side,
		/// and the reverse converter maps them back the same way.
		/// </summary>
		private static Common.Types.Options.WhiteBalanceOptions ToCommonType(this WhiteBalanceOptions20 options)
		{
			if (options == null)
				return null;

			Common.Types.WhiteBalanceMode? option = null;

			if (options.Mode != null)
			{
				foreach (WhiteBalanceMode mode in options.Mode)
				{
					Common.Types.WhiteBalanceMode newMode;

					switch (mode)
					{
						case WhiteBalanceMode.AUTO:
							newMode = Common.Types.WhiteBalanceMode.AUTO;
							break;
						case WhiteBalanceMode.MANUAL:
							newMode = Common.Types.WhiteBalanceMode.MANUAL;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(WhiteBalanceMode)}' does not have a value of '{mode}'.");
					}

					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return new Common.Types.Options.WhiteBalanceOptions()
			{
				Mode = option,
				CbGain = options.YbGain.ToCommonType(),
				CrGain = options.YrGain.ToCommonType()
			};
		}

		/// <summary>
		/// Returns a Mode array for any non-null input, empty when the common Mode is null.
		/// </summary>
		private static WhiteBalanceOptions20 ToOnvif(this Common.Types.Options.WhiteBalanceOptions options)
		{
			if (options == null)
				return null;

			List<WhiteBalanceMode> sm = new List<WhiteBalanceMode>();

			if (options.Mode != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.WhiteBalanceMode)))
				{
					if (options.Mode.Value.HasFlag((Common.Types.WhiteBalanceMode)mask))
					{
						switch ((Common.Types.WhiteBalanceMode)mask)
						{
							case Common.Types.WhiteBalanceMode.AUTO:
								sm.Add(WhiteBalanceMode.AUTO);
								break;
							case Common.Types.WhiteBalanceMode.MANUAL:
								sm.Add(WhiteBalanceMode.MANUAL);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.WhiteBalanceMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			WhiteBalanceOptions20 txOptions = new WhiteBalanceOptions20()
			{
				Mode = sm.ToArray(),
				YbGain = options.CbGain.ToOnvif(),
				YrGain = options.CrGain.ToOnvif()
			};

			return txOptions;
		}
		#endregion

		#region Wide Dynamic Range
		/// <summary>
		/// Folds OFF and ON into a flag value: an array holding both gives OFF|ON, and a null or
		/// empty array leaves Mode null.
		/// </summary>
		private static Common.Types.Options.WideDynamicRangeOptions ToCommonType(this WideDynamicRangeOptions20 options)
		{
			if (options == null)
				return null;

			Common.Types.WideDynamicMode? option = null;

			if (options.Mode != null)
			{
				foreach (var mode in options.Mode)
				{
					Common.Types.WideDynamicMode newMode;

					switch (mode)
					{
						case WideDynamicMode.OFF:
							newMode = Common.Types.WideDynamicMode.OFF;
							break;
						case WideDynamicMode.ON:
							newMode = Common.Types.WideDynamicMode.ON;
							break;
						default:
							throw new ArgumentOutOfRangeException($"Enum '{nameof(WideDynamicMode)}' does not have a value of '{mode}'.");
					}

					option = option.HasValue ? option | newMode : newMode;
				}
			}

			return new Common.Types.Options.WideDynamicRangeOptions()
			{
				Level = options.Level.ToCommonType(),
				Mode = option
			};
		}

		/// <summary>
		/// Expands the common flag value in enum value order; Level goes through its range
		/// converter, and Mode is empty rather than null when nothing is set.
		/// </summary>
		private static WideDynamicRangeOptions20 ToOnvif(this Common.Types.Options.WideDynamicRangeOptions options)
		{
			if (options == null)
				return null;

			List<WideDynamicMode> sm = new List<WideDynamicMode>();

			if (options.Mode != null)
			{
				foreach (var mask in Enum.GetValues(typeof(Common.Types.WideDynamicMode)))
				{
					if (options.Mode.Value.HasFlag((Common.Types.WideDynamicMode)mask))
					{
						switch ((Common.Types.WideDynamicMode)mask)
						{
							case Common.Types.WideDynamicMode.OFF:
								sm.Add(WideDynamicMode.OFF);
								break;
							case Common.Types.WideDynamicMode.ON:
								sm.Add(WideDynamicMode.ON);
								break;
							default:
								throw new ArgumentOutOfRangeException($"Enum '{nameof(Common.Types.WideDynamicMode)}' does not have a value of '{mask}'.");
						}
					}
				}
			}

			WideDynamicRangeOptions20 txOptions = new WideDynamicRangeOptions20()
			{
				Level = options.Level.ToOnvif(),
				Mode = sm.ToArray()
			};

			return txOptions;
		}
		#endregion


	}

}
