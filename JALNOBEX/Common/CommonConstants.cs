using System;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Fixed ids shared by the services: the Administrators role and the built-in rule that cleans
    /// up obsolete recording folders of FIFO volumes.
    /// </summary>
    public static class CommonConstants
    {
        public static readonly Guid AUTHENTICATION_ROLE_Administrators_ID = new Guid("5c0a2f1e-7d1b-4a8e-9a3f-0b6d1c2e3f40");

        public static readonly Guid FIFO_OBSOLETE_RECORDING_FOLDERS_CLEANUP_RULE = new Guid("9e4b7c21-3a6d-4f0e-8b5c-2d1a0f9e8c71");
    }
}
