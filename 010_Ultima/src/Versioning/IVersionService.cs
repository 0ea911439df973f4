using System;
using System.Collections.Generic;

using Ultima.Metadata;
using Ultima.Metadata.Validation;
using Ultima.Collections;

namespace Ultima.Versioning
{
	/// <summary>
	/// Metadata versions, branches and tags; committing, merging and diffing object models.
	/// </summary>
	public interface IVersionService
	{
		/// <summary>
		/// Current object model version ID
		/// </summary>
		long CurrentVersion { get; }

		/// <summary>
		/// Current version branch ID
		/// </summary>
		long CurrentBranch { get; }

        /// <summary>
        /// Name of the branch identified by CurrentBranch.
        /// </summary>
        string CurrentBranchName { get; }

        /// <summary>
        /// Switches to versionId until the returned object is disposed, so always dispose it,
        /// ideally with using.
        /// </summary>
        IDisposable UseVersion(long versionId);

		/// <summary>
		/// Returns all existing version branches
		/// </summary>
		IEnumerable<VersionTag> GetBranches(long rootVersionId = 1);

		/// <summary>
		/// Returns version identifier bound to tag
		/// </summary>
		long GetTagVersion(long tagId);

		/// <summary>
		/// Returns all versions bound to tag (except currently bound)
		/// </summary>
		IEnumerable<VersionSummary> GetTagVersionHistory(long tagId);

		/// <summary>
		/// Returns list of comments for tag
		/// </summary>
		IEnumerable<VersionComment> GetTagComments(long tagId);

		/// <summary>
		/// Returns list of comments for each version in the array of versions
		/// where last comment is the commit comment
		/// </summary>
		IEnumerable<VersionComment> GetVersionComments(IDList versions);

		/// <summary>
		/// Returns list of metadata operations performed in specified versions
		/// </summary>
		IEnumerable<VersionOperation> GetVersionOperations(IDList versions);

		/// <summary>
		/// Indicates that all the branch versions belong to the single user
		/// </summary>
		bool BranchHasChanges(long branchId);
		
		/// <summary>
		/// Indicates that branch has versions not presented in the target branch
		/// </summary>
		bool BranchHasUnmergedChanges(long fromBranch, long toBranch);

		/// <summary>
		/// The version can be added to the current one if it origins in the current version tree
		/// and there are no descendant versions
		/// </summary>
		bool VersionHasChanges(long versionId);

		/// <summary>
		/// Indicates that tag was moved and requires rebuilding of dictionaries, reports
		/// and tasks depending on the metadata
		/// </summary>
		bool VersionRequiresRebuild(long? versionId = default(long?));

		/// <summary>
		/// Returns new version identifier or -1 if no changes were made
		/// </summary>
		long Commit(long versionId, String comments, Boolean compile);

		/// <summary>
		/// Rejects changes without specified object or with specified object and all its children
		/// </summary>
		void RejectChanges(long versionId, long? objectId = default(long?), Boolean includeChildren = false);

		/// <summary>
		/// Creates version tag
		/// </summary>
		long CreateTag(String name, long versionId);

		/// <summary>
		/// Modifies version tag
		/// </summary>
		void ModifyTag(long tagId, long versionId);

		/// <summary>
		/// Creates new object model version branch and returns the root version
		/// </summary>
		long CreateBranch(String name, long startVersionId);

		/// <summary>
		/// Returns version differences of two branches
		/// </summary>
		Changeset GetBranchChanges(long sourceBranchId, long destinationBranchId);

		/// <summary>
		/// Applies changes to current version branch
		/// </summary>
		ValidationResults ApplyChanges(Changeset changes, String comment, Boolean compile);

		/// <summary>
		/// Returns only root objects from tree of specified objects
		/// </summary>
		IEnumerable<MetadataObject> GetObjectTree(IDList objects, long versionId);

		/// <summary>
		/// Returns object if specified from specified version
		/// </summary>
		IDictionaryRecord GetObject(long objectId, long versionId);

		/// <summary>
		/// Returns properties of specified metadata object modified in versionId
		/// </summary>
		Tuple<IDictionaryRecord, IDictionaryRecord> GetObjectDiff(long objectId, long versionId);

		/// <summary>
		/// Returns properties of specified metadata object modified on versionId and olsVersionId
		/// </summary>
		Tuple<IDictionaryRecord, IDictionaryRecord> GetObjectDiff(long objectId, long oldVersionId, long newVersionId);
	}
}
