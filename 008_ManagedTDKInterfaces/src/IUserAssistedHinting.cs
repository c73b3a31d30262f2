using System;
using System.Collections.Generic;
using System.Linq;

namespace ManagedTDK.Interfaces
{
    /// <summary>
    /// Enum representing the state of the User Assisted Hinting
    /// </summary>
    public enum UserAssistedHintingState
    {
        /// <summary>
        /// Member order sets the numbers. Enabled is 0 and therefore the default, so an unset
        /// variable passed to GetFeatureStatus starts as Enabled.
        /// </summary>
        Enabled,
        Disabled,
        Failed,
        Shifting,
        Unknown,

    }


    /// <summary>
    /// Enum representing the result of an individual file hinting request
    /// </summary>
    public enum UserAssitedHintingFileResult
    {
        /// <summary>
        /// Success is 0 and the default, so an entry that was never filled in reads as Success.
        /// </summary>
        Success,
        MetadataFull,
        InvalidParameter,
        VolumeNotSupported,
        FileNotFound,
        AccessDenied,
        InternalError,
        UnknownError
    }

    /// <summary>
    /// struct to represent the output code returned by hinting requests
    /// </summary>
    public struct UserAssitedHintingRequest
    {
        /// <summary>
        /// Path names the file that Result belongs to; results come back as a list with one entry
        /// per path.
        /// </summary>
        public string Path;
        /// <summary>
        /// The call's StatusBase and each entry's Result are separate outcomes, so check both.
        /// </summary>
        public UserAssitedHintingFileResult Result;
    }

    /// <summary>
    /// Interface to support User Assisted Hinting
    /// </summary>
    public interface IUserAssistedHinting
    {
        /// <summary>
        /// Function to check if device is capable of User Assited Hinting
        /// </summary>
        /// <returns> non-zero status code if device is not capable of User Assisted Hinting</returns>
        StatusBase CanRun();

        /// <summary>
        /// Enables User Assisted Hinting if it is supported
        /// </summary>
        /// <returns> a non-zero status code if the attempt is unsuccessful </returns>
        StatusBase Enable();

        /// <summary>
        /// Disables User Assisted Hinting if it is supported.
        /// </summary>
        /// <returns> a non-zero status code if the attempt is unsuccessful </returns>
        StatusBase Disable();

        /// <summary>
        /// Function to get a value reflecting the state of, (Enabled, Disabled, etc)
        /// </summary>
        /// <param name="featureStatus"><see cref="UserAssistedHintingState"/>featureStatus</param>
        /// <returns> a non-zero status code if the attempt is unsuccessful </returns>
        StatusBase GetFeatureStatus(ref UserAssistedHintingState featureStatus);

        /// <summary>
        /// Function to give a list of file paths to apply the hint to, then returns a list
        /// of the result of applying the hints to that file see 
        /// <see cref="UserAssitedHintingRequest"/> and 
        /// <see cref="UserAssitedHintingFileResult"/>
        /// </summary>
        /// <param name="paths">files to attempt to apply the hint to</param>
        /// <param name="results">A list containing the results of applying the hint to each file</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase AddHint(
             ref IEnumerable<string> paths,
             ref List<UserAssitedHintingRequest> results);
        
        /// <summary>
        /// Function to give a list of file paths to have the hint removed from, then returns a list
        /// of the result of removing the hints to that file see 
        /// <see cref="UserAssitedHintingRequest"/> and 
        /// <see cref="UserAssitedHintingFileResult"/>
        /// </summary>
        /// <param name="paths">files to attempt to remove the hint from</param>
        /// <param name="results">A list containing the results of removing the hint to each file</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase RemoveHint(
            ref IEnumerable<string> paths,
            ref List<UserAssitedHintingRequest> results);

        /// <summary>
        /// Function to get a list of files with the hint applied to them
        /// </summary>
        /// <param name="files">a list of paths to files that have the hint</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase GetFileHints(
            ref List<string> files); 
        
        /// <summary>
        /// Function to get a list of folders with the hint applied to them
        /// </summary>
        /// <param name="Folders">a list of paths to folders that have the hint</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase GetFolderHints(
            ref List<string> Folders);

    }
}
