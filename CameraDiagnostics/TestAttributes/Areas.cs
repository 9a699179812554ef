/*
 * Empty marker attributes that label diagnostic tests by area. Audio, Video and Profile are tagged
 * Media; Preset, PresetTour and PTZManagment are tagged PTZ; Services, Network and System are
 * tagged DeviceManagment, which gives a two-level grouping. None declares AttributeUsage, so the
 * defaults apply: any target, one use per target, and inherited by subclasses.
 */
using System;

namespace CameraDiagnostics.TestAttributes
{
    public class DeviceManagmentAttribute : Attribute
    {

    }

    public class DeviceIOAttribute : Attribute
    {

    }
    
    public class MediaAttribute : Attribute
    { 
    }

    [Media]
    public class AudioAttribute : Attribute
    {
    }

    [Media]
    public class VideoAttribute : Attribute
    {
    }

    [Media]
    public class ProfileAttribute : Attribute
    {
    }

    public class EventAttribute : Attribute
    {
    }

    public class ImagingAttribute : Attribute
    {
    }

    public class PTZAttribute : Attribute
    {
    }

    [PTZ]
    public class PresetAttribute : Attribute
    {
    }

    [PTZ]
    public class PresetTourAttribute : Attribute
    {
    }

    [PTZ]
    public class PTZManagmentAttribute : Attribute
    {
    }

    [DeviceManagment]
    public class ServicesAttribute : Attribute
    {

    }

    [DeviceManagment]
    public class NetworkAttribute : Attribute
    {

    }

    [DeviceManagment]
    public class SystemAttribute : Attribute
    {

    }
}
