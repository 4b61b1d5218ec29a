using System.Threading;

namespace SOLLELIX
{
	/// <summary>
	/// Every action the add-in can ask the RequestHandler to run. None means "no request".
	/// It is public because the public Cmd.Execute takes it.
	/// </summary>
	public enum RequestId : int
	{
		None = 0,
		AddNew,
		Add,
		Replace,
		Delete,
		DeleteSelected,
		Edit,
		EditWithVelvaNex,
		Purge,
		ManualArrange,
		GoManualDrafting,
		GoManualModel,
		AutoArrange,
		GoAutoDrafting,
		CmdGoPlainDrafting1,
		CmdGoPlainModel1,
		CmdGoPlainDrafting2,
		CmdGoPlainModel2,
		CmdGoPlainDrafting3,
		CmdGoPlainModel3,
		GoAutoModel,
		GoVelvaNex,
		GoNewDraftingHK,
		GoNewModelHK,
		QuickFill,
		GoQuickDrafting,
		GoQuickModel,
		ImportPats,
		ExportPats,
		ImportFromClipboard,
		ExportToClipboard,
		fillOutForm,
		AddLineStyles,
		ShowSettings,
		validateType,
		validateName,

		// The ribbon commands send these names, but the handler only knows the form-menu names for
		// the same actions, so each is an alias of the handled value.
		GoNewDNLT = GoNewDraftingHK,
		GoNewMNLT = GoNewModelHK,
		CmdQuickFillDrafting = GoQuickDrafting,
		CmdQuickFillModel = GoQuickModel,
		CmdGoTemplateDrafting = GoAutoDrafting,
		CmdGoTemplateModel = GoAutoModel
	}

	/// <summary>
	/// The pending request shared by the modeless form and the external event handler. The form
	/// makes a request; the handler takes it, which leaves None behind.
	/// </summary>
	internal class Request
	{
		// Stored as an int so that Interlocked can swap it atomically between the two threads.
		private int m_request = (int)RequestId.None;

		/// <summary>
		/// Returns the pending request and resets it to None.
		/// </summary>
		internal RequestId Take()
		{
			return (RequestId)Interlocked.Exchange(ref m_request, (int)RequestId.None);
		}

		/// <summary>
		/// Stores a new request, replacing any that is still pending.
		/// </summary>
		internal void Make(RequestId request)
		{
			Interlocked.Exchange(ref m_request, (int)request);
		}
	}
}
