using System;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// Represent event argument for Add Comment to list command.
	/// </summary>
	public class AddCommentEventArgs : EventArgs
	{
		private string m_addComment = string.Empty;

		/// <summary>
		/// Returns the comment to add.
		/// </summary>
		public string AddedComment {
			get {
				return m_addComment;
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="comment">Comment to add.</param>
		public AddCommentEventArgs(string comment) {
			// A null comment is stored as given, so the string.Empty initialiser does not
			// guarantee a non-null AddedComment.
			m_addComment = comment;
		}
	}

	/// <summary>
	/// Represent event argument for Edit Comment to list command.
	/// </summary>
	public class EditCommentEventArgs : EventArgs
	{
		private string m_oldComment = string.Empty;
		private string m_newComment = string.Empty;
		private bool m_isDefault;

		/// <summary>
		/// Returns the old comment.
		/// </summary>
		public string OldComment {
			get {
				return m_oldComment;
			}
		}

		/// <summary>
		/// Returns the new comment.
		/// </summary>
		public string NewComment {
			get {
				return m_newComment;
			}
		}

		/// <summary>
		/// Returns true if the comment is defaullt.
		/// </summary>
		public bool IsDefault {
			get {
				return m_isDefault;
			}
		}

		/// <summary>
		/// Default contructor.
		/// </summary>
		/// <param name="oldComment">Comment to edit.</param>
		/// <param name="newComment">Revised comment.</param>
		/// <param name="isDefault">True if the default comment.</param>
		public EditCommentEventArgs(string oldComment, string newComment, bool isDefault) {
			// Both comments are stored without checks, so either may be null or the two may be
			// equal.
			m_oldComment = oldComment;
			m_newComment = newComment;
			m_isDefault = isDefault;
		}
	}

	/// <summary>
	/// Represent event argument for Set the default comment to list command.
	/// </summary>
	public class SetDefaultCommentEventArgs : EventArgs
	{
		private string m_defaultComment = string.Empty;

		/// <summary>
		/// Returns the default comment.
		/// </summary>
		public string DefaultComment {
			get {
				return m_defaultComment;
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="defaultComment">Comment to be the default.</param>
		public SetDefaultCommentEventArgs(string defaultComment) {
			// A null argument is kept as given, so DefaultComment can be null despite its empty
			// initialiser.
			m_defaultComment = defaultComment;
		}
	}

	/// <summary>
	/// Represent event argument for Delete comment(s) to list command.
	/// </summary>
	public class RemoveCommentEventArgs : EventArgs
	{
		/// <summary>
		/// This empty list only lasts until the constructor replaces it with the caller's list.
		/// </summary>
		private System.Collections.Generic.List<string> m_removeCommentList = new System.Collections.Generic.List<string>();

		/// <summary>
		/// Returns comment list to remove.
		/// </summary>
		public System.Collections.Generic.List<string> RemoveCommentList {
			get {
				return m_removeCommentList;
			}
		}

		///<summary>
		///Default constructor.
		/// </summary>
		/// <param name="removeList">List containing comments to remove.</param>
		public RemoveCommentEventArgs(System.Collections.Generic.List<string> removeList) {
			// The caller's list is held by reference rather than copied, so handlers that read it
			// see later changes the caller makes, and a null argument makes RemoveCommentList
			// return null.
			m_removeCommentList = removeList;
		}
	}
}
