/*
 * Runs a cleanup in which the resolved VolumeManager removes empty folders and then reserves
 * abandoned files, logging the start, the end and any error. A static flag lets only one run go
 * ahead at a time across all instances.
 */
using System;
using System.Threading;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.Volumes;

namespace JALNOBEX.Recording.Common
{
    /// <summary>
    //erase all files that were not deleted if TS server was shutdown Incorrectly
    // 
    /// </summary>
    public class OldStaffRemover
    {
        private readonly ILogger _log;

        private static int _isRemovingNow;

        public OldStaffRemover(ILogger log)
        {
            if (log == null)
                log = new NullLog();

            _log = log;
        }

        public void CleanObsoleteFiles()
        {
            // Flips the flag from 0 to 1 atomically. If it was already 1, a run is in progress and
            // this call logs and returns.
            if (Interlocked.CompareExchange(ref _isRemovingNow, 1, 0) == 1)
            {
                _log.Write(LogLevel.Error, "OldStaffRemover.CleanObsoleteFolders - is already working");
                return;
            }
            try
            {
                _log.Write(LogLevel.Info, "OldStaffRemover.RegisterObsoleteFiles - Start");

                var volumeMgr = TenantLocator.Resolve<VolumeManager>();
                volumeMgr.RemoveEmptyFolders();
                volumeMgr.ReserveAbandonedFiles();

                _log.Write(LogLevel.Info, "OldStaffRemover.RegisterObsoleteFiles - End");
            }
            catch (Exception ex)
            {
                _log.Write(LogLevel.Error, "CleanObsoleteFolders - error, ex:{0}", ex);
            }
            finally
            {
                // Cleared in finally, so a failed run does not block later ones.
                Interlocked.Exchange(ref _isRemovingNow, 0);
            }
        }
    }
}
