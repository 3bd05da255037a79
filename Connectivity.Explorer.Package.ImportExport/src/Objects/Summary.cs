/*
 * Builds an import or export report for items arranged in a BOM tree: an HTML page, a copy of it
 * in a temporary file, and a plain-text mail subject and body. Callers set the input properties
 * and call GenerateString. It resets the counters and walks the tree with CalculateItemNumber to
 * count successful rows and distinct items and to collect failure reasons by item index. It then
 * runs ToHTML and GenerateMail. ToHTML lays the successful part of the tree into a grid of
 * connector pictures (GetDepth, TreeToArray, RefinePicArray) and writes it beside title, type and
 * unit columns, followed by tables of successful items, attachments and failures. Every builder
 * works on the shared instance fields, so the counters, flags and failure map must be filled
 * before either output step runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Net;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
	public class Summary
	{
		#region enum
		
		/// <summary>
		/// Chooses the wording throughout: export texts for ExportSummary and import texts
		/// otherwise. Import also forces the success and failure count lines to appear even when
		/// they are zero.
		/// </summary>
		public enum SummaryTypeEnum: int
		{
			ExportSummary,
			ImportSummary
		}
		
		/// <summary>
		/// Per-item outcome kept in m_successedItemFlag; Failed is the zero value, so a fresh array
		/// already reads as failed.
		/// </summary>
		private enum ItemSuccessEnum: int
		{
			Failed,
			Succeed
		}
		
		private enum PictureEnum: int
		{
			Nothing,
			RMinus,
			I,
			L,
			LMinus,
			TMinus,
			T,
			White
		}
		
		/// <summary>
		/// Selects which item property GenerateTitleTypeUnit writes; its switches handle Title,
		/// Type and Unit.
		/// </summary>
		private enum ColumnEnum: int
		{
			Number,
			Title,
			Type,
			Unit,
			Comments
		}
		#endregion
		
		#region PicArray struct
		/// <summary>
		/// One cell of the tree grid built in ToHTML. itemIndex is read only from column 0 of each
		/// row, where TreeToArray stores the index into m_finalItemInfo of that row's item.
		/// </summary>
		private struct PicArrayItem
		{
			public PictureEnum  pictureType;
			public int	itemIndex;
		}
		#endregion
		
		#region private variables
		/// <summary>
		/// Shared by ToHTML and every emitter it calls, and recreated at the start of each ToHTML,
		/// so those emitters must run after it is created there.
		/// </summary>
		private System.Text.StringBuilder m_HtmlStringBuilder = null;
		private System.Text.StringBuilder m_mailBodyStringBuilder = null;
		private string m_finalHTMLString = "";
		private string m_mailBody = "";
		private string m_mailSubject = "";
		private bool m_succeed;
		private string m_tempHtmlFilePath = "";
		private string m_serverName = "";
		/// <summary>
		/// Image base URL rebuilt on each ToHTML as m_srcInit, then the server name, then
		/// m_Directory; every picture URL is this plus a .gif name.
		/// </summary>
		private string m_src = "";
		/// <summary>
		/// Line break for the plain-text mail body.
		/// </summary>
		private const string m_BreakLine = "\r\n";
		private const string m_Directory = "/AutodeskDM/Services/VaultHTML/images/report_treeimages/";
		private string m_srcInit = "http://";
		private SummaryTypeEnum m_summaryType = SummaryTypeEnum.ImportSummary;
		private string m_filePath;
		private string m_bomIndicator;
		private List<ItemInfo> m_finalItemInfo;
		private BOMItemInfo m_finalBOMItemInfo;
		/// <summary>
		/// Successful tree occurrences counted by CalculateItemNumber and used as the grid's row
		/// count; an item placed twice counts twice. ToHTML then replaces it with the number of
		/// rows TreeToArray actually filled.
		/// </summary>
		private int m_successedItemRows;
		/// <summary>
		/// Distinct items that succeeded at least once. Zero turns the report and mail into the
		/// failed form and hides the tree, item and attachment sections.
		/// </summary>
		private int m_successedItemNumber;
		/// <summary>
		/// Parallel to m_finalItemInfo by index; allocated only when FinalItemInfo is set.
		/// </summary>
		private ItemSuccessEnum[] m_successedItemFlag;

		#region html string
		/// <summary>
		/// Failure reasons keyed by index into m_finalItemInfo, each list holding distinct
		/// Restriction values. Its Count is reported as the number of failed items.
		/// </summary>
		private Dictionary<int, List<Restriction> > m_itemFailureReasons = new Dictionary<int, List<Restriction>>();

		private const string m_Html = "<html>";
		private const string m_SlashHtml = "</html>";
		private const string m_Head = "<head><meta http-equiv='Content-Type' content='text/html; ";
		private const string m_SlashHead = "</head>";
		private const string m_RightBracket = "'>";
		private const string m_Body = "<body>";
		private const string m_SlashBody = "</body>";
		private const string m_TableStyle = "<table border='0' cellspacing='0'>";
		private const string m_TableSeparateStyle = "<table border='0' cellspacing='0' RULES=ROWS >";

		private const string m_SlashTable = "</table>";
		private const string m_Nbsp = "&nbsp;";
		private const string m_Tr = "<tr>";
		private const string m_SlashTr = "</tr>";
		/// <summary>
		/// Followed by a count and m_TdSeparateRight, forms a cell spanning that many rows;
		/// GenerateAttachments uses it for the item number column.
		/// </summary>
		private const string m_TdSeparateLeft = "<td  ALIGN=left VALIGN=TOP width='10%' noWrap ROWSPAN = ";
		private const string m_TdSeparateRight = " >";
		private const string m_P = "<p>";
		private const string m_SlashP = "</p>";
		private const string m_Td = "<td noWrap>";
		private const string m_TdWidth1 = "<td width='30%' noWrap>";
		private const string m_TdWidth2 = "<td width='30%' noWrap>";
		private const string m_TdWidth3 = "<td width='20%' noWrap>";
		private const string m_TdWidth4 = "<td width='20%' noWrap>";
		private const string m_TdWidth5 = "<td width='10%' noWrap>";
		private const string m_SlashTd = "</td>";
		private const string m_Underline = "<u>";
		private const string m_SlashUnderline = "</u>";
		private const string m_Strong = "<strong>";
		private const string m_SlashStrong = "</strong>";
		/// <summary>
		/// m_ImgLeft + m_src + a .gif name + m_ImgRight forms one picture tag of 19 by 20, the size
		/// shared by all tree and spacer images.
		/// </summary>
		private const string m_ImgLeft = "<img src='";
		private const string m_ImgRight = "' align='absmiddle' width='19' height='20'>";
		private const string m_Div = "<div noWarp>";
		private const string m_SlashDiv = "</div>";
		private const string m_Font = "<font size='2'>";
		private const string m_SlashFont = "</font>";
		private const string m_Rminus = "rminus.gif";
		private const string m_I = "i.gif";
		private const string m_L = "l.gif";
		private const string m_Lminus = "lminus.gif";
		private const string m_Tminus = "tminus.gif";
		private const string m_White = "white.gif";
		private const string m_T = "t.gif";

		#endregion
		
		#region variables in resource begin
		/// <summary>
		/// Localized texts loaded from the resource class in the constructor; the HTML and mail
		/// builders only read them.
		/// </summary>
		private string m_charset = "";
		private string m_exportSummaryString = "";
		private string m_importSummaryString = "";
		private string m_itemsSuccessfullyExported = "";
		private string m_itemsSuccessfullyImported = "";
		private string m_itemsNotExported = "";
		private string m_itemsNotImported = "";
		private string m_exportedOn = "";
		private string m_importedOn = "";
		private string m_exportedToFile = "";
		private string m_importedFromFile = "";
		private string m_bomIndicatorString = "";

		private string m_itemsExported = "";
		private string m_itemsAttachment = "";
		private string m_itemsImported = "";
		private string m_itemsNotExported2 = "";
		private string m_itemsNotImported2 = "";
		private string m_itemNumber = "";
		private string m_title = "";
		private string m_type = "";
		private string m_unit = "";

		private string m_failed = "";
		private string m_created = "";

		private string m_mailSubjectExportFile = "";
		private string m_mailSubjectImportFile = "";
		private string m_importRestriction = "";
		private string m_exportFailedReason = "";


		private string m_mail_export_file_succeed = "";
		private string m_mail_export_file_failed = "";
		private string m_mail_export_html_attachment = "";
		private string m_mail_import_file_succeed = "";
		private string m_mail_import_file_failed = "";
		private string m_mail_import_html_attachment = "";
		private string m_mail_file_attachment = "";
		private string m_summary = "";
		private string m_summaryattaSaveto = "";
		private string m_summaryattaRenameto = "";
		private string m_summaryattaInVault = "";
		private string m_summaryattaNoAttachments = "";
		private string m_attachment_comments = "";
		private string m_summaryattaFileTitle ="";
		private string m_summaryattaFileupdate ="";
		private string m_summaryattaFileNotAccess ="";
		#endregion
		#endregion
		#region constructor
		/// <summary>
		/// Loads every localized text once. m_attachment_comments and m_itemsAttachment are
		/// assigned twice, and the resource values assigned later are the ones kept.
		/// </summary>
		public Summary()
		{
			#region resource initialize begin
			m_charset = Resource.Summary_charset;
			m_exportSummaryString = Resource.Summary_exportSummaryString;
			m_importSummaryString = Resource.Summary_importSummaryString;
			m_itemsSuccessfullyExported = Resource.Summary_itemsSuccessfullyExported;
			m_itemsSuccessfullyImported = Resource.Summary_itemsSuccessfullyImported;
			m_itemsNotExported = Resource.Summary_itemsNotExported;
			m_itemsNotImported = Resource.Summary_itemsNotImported;
			m_exportedOn = Resource.Summary_exportedOn;
			m_importedOn = Resource.Summary_importedOn;
			m_exportedToFile = Resource.Summary_exportedToFile;
			m_importedFromFile = Resource.Summary_importedFromFile;
			m_bomIndicatorString = Resource.Summary_bomIndicatorString;

			m_itemsExported = Resource.Summary_itemsExported;
			m_itemsImported = Resource.Summary_itemsImported;
			m_itemsNotExported2 = Resource.Summary_itemsNotExported2;
			m_itemsNotImported2 = Resource.Summary_itemsNotImported2;
			m_itemNumber = Resource.Summary_itemNumber;
			m_title = Resource.Summary_title;
			m_type = Resource.Summary_type;
			m_unit = Resource.Summary_unit;
			m_attachment_comments = "Comments";  
			m_itemsAttachment = "Attachment";

			m_failed = Resource.Summary_strFailed;
			m_created = Resource.Summary_strCreated;

			m_mailSubjectExportFile = Resource.Summary_mailSubjectExportFile;
			m_mailSubjectImportFile = Resource.Summary_mailSubjectImportFile;
			m_importRestriction = Resource.Summary_importRestriction;
			m_exportFailedReason = Resource.Summary_exportFailedReason;


			m_mail_export_file_succeed = Resource.Summary_Mail_Export_File_Succeed;
			m_mail_export_file_failed = Resource.Summary_Mail_Export_File_Failed;
			m_mail_export_html_attachment = Resource.Summary_Mail_Export_HTML_Attachment;
			m_mail_import_file_succeed = Resource.Summary_Mail_Import_File_Succeed;
			m_mail_import_file_failed = Resource.Summary_Mail_Import_File_Failed;
			m_mail_import_html_attachment = Resource.Summary_Mail_Import_HTML_Attachment;
			m_mail_file_attachment = Resource.Summary_Mail_File_Attachment;
			m_summary = Resource.Summary_summary;
			m_summaryattaSaveto = Resource.Summary_attachment_saveto;
			m_summaryattaRenameto = Resource.Summary_attachment_renameto;
			m_summaryattaInVault = Resource.Summary_attachment_invault;
			m_summaryattaNoAttachments = Resource.Summary_no_attachments;
			m_attachment_comments = Resource.Summary_Comments;
			m_itemsAttachment = Resource.Summary_Attachment;
			m_summaryattaFileTitle= Resource.Summary_attachment_FileTitle;
			m_summaryattaFileupdate = Resource.Summary_attachment_Fileupdate;
			m_summaryattaFileNotAccess = Resource.Summary_attachment_FileNotAccess;
			#endregion
		}
		#endregion
		#region public properties
		/// <summary>
		/// Filled by GenerateString; empty before the first call.
		/// </summary>
		public string HTMLString
		{
			get
			{
				return m_finalHTMLString;
			}
		}
		public string MailBody
		{
			get
			{
				return m_mailBody;
			}
		}
		public string MailSubject
		{
			get
			{
				return m_mailSubject;
			}
		}
		public bool Succeed
		{
			get
			{
				return m_succeed;
			}
		}
		/// <summary>
		/// Path of the file that received HTMLString; each GenerateString call writes into a newly
		/// created folder.
		/// </summary>
		public string TempHtmlFilePath
		{
			get
			{
				return m_tempHtmlFilePath;
			}
		}
		public SummaryTypeEnum SummaryType
		{
			set
			{
				m_summaryType = value;
			}
			get
			{
				return m_summaryType;
			}
		}
		
		/// <summary>
		/// Shown in the report and mail and, for an export, checked for a .dwf suffix to decide on
		/// the attachment table; that check needs a non-null value.
		/// </summary>
		public string FilePath
		{
			get
			{
				return m_filePath;
			}
			set
			{
				m_filePath = value;
			}
		}
		
		/// <summary>
		/// Shown for exports only, and only when it differs from Resource.BOMIndicator_Null.
		/// </summary>
		public string BOMIndicator
		{
			get
			{
				return m_bomIndicator;
			}
			set
			{
				m_bomIndicator = value;
			}
		}
		
		/// <summary>
		/// Items addressed by the ItemIndex values found in the tree; null or empty gives a report
		/// with no successes.
		/// </summary>
		public List<ItemInfo> FinalItemInfo
		{
			set
			{
				m_finalItemInfo = value;
			}
			
			get
			{
				return m_finalItemInfo;
			}
		}
		
		/// <summary>
		/// Root of the tree. A node with ItemIndex -1 is not an item: it is never counted, but its
		/// children are still visited and drawn.
		/// </summary>
		public BOMItemInfo FinalBOMItemInfo
		{
			set
			{
				m_finalBOMItemInfo = value;
			}
			get
			{
				return m_finalBOMItemInfo;
			}
		}
		/// <summary>
		/// Host part inserted into m_src for every picture URL; empty unless set.
		/// </summary>
		public string ServerName
		{
			set
			{
				m_serverName = value;
			}
		}
		#endregion
		#region "public methods"
		/// <summary>
		/// Entry point. Set FinalItemInfo, FinalBOMItemInfo, SummaryType, FilePath, BOMIndicator
		/// and ServerName before calling. It fills HTMLString, TempHtmlFilePath, MailSubject,
		/// MailBody and Succeed. The counters and m_itemFailureReasons are reset here.
		/// </summary>
		public void GenerateString()
		{
			m_successedItemRows = 0;
			m_successedItemNumber = 0;
			m_itemFailureReasons.Clear();
			
			if(m_finalItemInfo != null)
			{
				//all the items in FinalItemInfo are failed by default. successedItemNumber summarized in CalculateItemNumber
				m_successedItemFlag = new ItemSuccessEnum[m_finalItemInfo.Count];
				for(int i = 0; i < m_finalItemInfo.Count; i++)
				{
					m_successedItemFlag[i] = ItemSuccessEnum.Failed;
				}
			}
			
			// With no items or no tree there is nothing to count: both counters stay zero and the
			// failure map stays empty, so both outputs take the failed form.
			if(m_finalItemInfo == null || m_finalItemInfo.Count == 0 || m_finalBOMItemInfo == null || m_finalBOMItemInfo.BOM == null || m_finalBOMItemInfo.BOM.Count == 0)
			{
				m_successedItemRows = 0;
				m_successedItemNumber = 0;
			}
			else
			{
				CalculateItemNumber(m_finalBOMItemInfo);
				
				// An item can appear at several tree positions. If it succeeded at any of them it
				// is dropped from the failures; item 4 failing under A but succeeding under B
				// counts as one success and no failure.
				for(int i = 0; i < m_finalItemInfo.Count; i++)
				{
					if(m_successedItemFlag[i] == ItemSuccessEnum.Succeed && m_itemFailureReasons.ContainsKey(i))
					{
						m_itemFailureReasons.Remove(i);
					}
				}
			}
			// Both steps read only the counters, flags and failure map filled above, so they must
			// follow it.
			ToHTML();
			GenerateMail();
		}
		#endregion
		#region "private methods"
		private void ToHTML()
		{
			// Rebuilt here so a changed ServerName takes effect on the next call.
			m_src = m_srcInit;
			m_src = m_src + m_serverName + m_Directory;

			#region generate string
			m_finalHTMLString = "";
			
			m_HtmlStringBuilder = new System.Text.StringBuilder();
			// Opens the head with a content-type meta tag that ends with the localized charset,
			// closed by m_RightBracket.
			m_HtmlStringBuilder.Append(m_Html).Append(m_Head).Append(m_charset).Append(m_RightBracket);
			// Opens the summary table holding the title, count, date, file and indicator rows.
			m_HtmlStringBuilder.Append(m_Body).Append(m_TableStyle).Append(m_Tr).Append(m_Td);

			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_HtmlStringBuilder.Append(m_P).Append(m_Strong).Append(m_exportSummaryString).Append(m_SlashStrong).Append(m_SlashP);
			}
			else
			{
				m_HtmlStringBuilder.Append(m_P).Append(m_Strong).Append(m_importSummaryString).Append(m_SlashStrong).Append(m_SlashP);
			}
			
			m_HtmlStringBuilder.Append(m_Div).Append(m_Font).Append(m_Nbsp).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd).Append(m_SlashTr);

			// Success count row: always for imports, for exports only when non-zero. The failure
			// row below follows the same rule, and its count is the number of distinct failed
			// items.
			if (m_successedItemNumber != 0 || m_summaryType == SummaryTypeEnum.ImportSummary)
			{
				m_HtmlStringBuilder.Append(m_Tr).Append(m_Td).Append(m_Font).Append(m_successedItemNumber);

				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_itemsSuccessfullyExported);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_itemsSuccessfullyImported);
				}
				m_HtmlStringBuilder.Append(m_SlashFont).Append(m_SlashTd).Append(m_SlashTr);
			}

			if (m_itemFailureReasons.Count != 0 || m_summaryType == SummaryTypeEnum.ImportSummary)
			{
				m_HtmlStringBuilder.Append(m_Tr).Append(m_Td).Append(m_Font).Append(m_itemFailureReasons.Count);

				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_itemsNotExported);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_itemsNotImported);
				}
				m_HtmlStringBuilder.Append(m_SlashFont).Append(m_SlashTd).Append(m_SlashTr);
			}


			m_HtmlStringBuilder.Append(m_Tr).Append(m_Td).Append(m_Font);
			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_HtmlStringBuilder.Append(m_exportedOn);
			}
			else
			{
				m_HtmlStringBuilder.Append(m_importedOn);
			}
			// DateTime.Today in the current culture's long date pattern, so only the day is shown.
			m_HtmlStringBuilder.Append(m_Strong).Append(System.DateTime.Today.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern)).Append(m_SlashStrong).Append(m_SlashFont).Append(m_SlashTd).Append(m_SlashTr);
			
			m_HtmlStringBuilder.Append(m_Tr).Append(m_Td).Append(m_Font);
			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_HtmlStringBuilder.Append(m_exportedToFile);
			}
			else
			{
				m_HtmlStringBuilder.Append(m_importedFromFile);
			}
			m_HtmlStringBuilder.Append(m_Strong).Append(HtmlText(m_filePath)).Append(m_SlashStrong);
			
			// With no distinct successes the failed text follows the file name directly.
			if (m_successedItemNumber == 0)
			{
				m_HtmlStringBuilder.Append(m_failed);
			}
			
			m_HtmlStringBuilder.Append(m_SlashFont).Append(m_SlashTd).Append(m_SlashTr);

			// String != compares values, so the row is skipped when the indicator equals the
			// resource's null-indicator text.
			if (m_summaryType == SummaryTypeEnum.ExportSummary && m_bomIndicator != Resource.BOMIndicator_Null)
			{
				m_HtmlStringBuilder.Append(m_Tr).Append(m_Td).Append(m_Font).Append(m_bomIndicatorString).Append(m_Strong).Append(HtmlText(m_bomIndicator)).Append(m_SlashStrong).Append(m_SlashFont).Append(m_SlashTd).Append(m_SlashTr);
			}

			m_HtmlStringBuilder.Append(m_SlashTable);

			m_HtmlStringBuilder.Append(m_Div).Append(m_Nbsp).Append(m_SlashDiv);

			// The tree section needs at least one success, since TreeToArray draws only successful
			// nodes.
			if (m_successedItemNumber != 0)
			{
				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_Div).Append(Resource.Summary_bomExported).Append(m_SlashDiv);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_Div).Append(Resource.Summary_bomImported).Append(m_SlashDiv);
				}

				m_HtmlStringBuilder.Append(m_TableStyle);

				//generate "Number Title Type Unit" this line
				m_HtmlStringBuilder.Append(m_Tr);
				// Each header cell starts with the blank picture, as every data cell does, so
				// header and data text line up.
				m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_itemNumber).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_TdWidth2).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_title).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_TdWidth3).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_type).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_TdWidth4).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_unit).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_SlashTr);
				
				
				// The whole tree goes into one row: ArrayToString writes one div per grid row into
				// this cell, and each GenerateTitleTypeUnit call writes a sibling cell with one
				// div per row. Rows line up only while all four use the same row count and the
				// same null-item skip.
				m_HtmlStringBuilder.Append(m_Tr);
				m_HtmlStringBuilder.Append(m_TdWidth1);

				//generate BOM structure
				
				//convert list into array
				int depth = 0;
				List<BOMItemInfo> nowBOMArray = new List<BOMItemInfo>();
				List<BOMItemInfo> childArray = new List<BOMItemInfo>();
				nowBOMArray.Add(m_finalBOMItemInfo);
				// depth becomes the grid's column count; the lists are scratch space emptied
				// afterwards.
				GetDepth(ref nowBOMArray, ref childArray, ref depth);
				nowBOMArray.Clear();
				childArray.Clear();
				// Rows come from CalculateItemNumber's occurrence count. Cells start as Nothing,
				// so unfilled columns end a row when drawn.
				PicArrayItem[ ][] picArray = new PicArrayItem[m_successedItemRows][];
				for (int i = 0; i < m_successedItemRows; i++)
				{
					picArray[i] = new PicArrayItem[depth];
					for (int j = 0; j < depth; j++)
					{
						picArray[i][j].pictureType = PictureEnum.Nothing;
					}
				}
				int row;
				int column;

				row = 0;
				column = 0;
				// Starts at column 0 with the root, whose children get the RMinus marker; row is
				// passed by reference and ends as the number of rows filled.
				TreeToArray(m_finalBOMItemInfo, ref row, column, ref picArray);
				// Only the rows placed by TreeToArray are drawn.
				m_successedItemRows = row;

				// Runs after the whole grid is filled, because whether a line piece continues
				// depends on the rows below it.
				RefinePicArray(ref picArray, m_successedItemRows, depth);
				
				ArrayToString(ref picArray, m_successedItemRows, depth);

				m_HtmlStringBuilder.Append(m_SlashTd);

				//generate Title
				GenerateTitleTypeUnit(ref picArray, m_successedItemRows, depth, ColumnEnum.Title);
				//generate Type
				GenerateTitleTypeUnit(ref picArray, m_successedItemRows, depth, ColumnEnum.Type);
				//generate Unit
				GenerateTitleTypeUnit(ref picArray, m_successedItemRows, depth, ColumnEnum.Unit);
				
				m_HtmlStringBuilder.Append(m_SlashTr);
				
				m_HtmlStringBuilder.Append(m_SlashTable);
			}

			if (m_successedItemNumber != 0)
			{
				m_HtmlStringBuilder.Append(m_Div).Append(m_Nbsp).Append(m_SlashDiv);

				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_itemsExported).Append(m_SlashDiv);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_itemsImported).Append(m_SlashDiv);
				}

				m_HtmlStringBuilder.Append(m_TableStyle);

				m_HtmlStringBuilder.Append(m_Tr);
				
				m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_itemNumber).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_TdWidth2).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_title).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				
				m_HtmlStringBuilder.Append(m_SlashTr);

				// Lists distinct successful items in m_finalItemInfo order, not tree order.
				GenerateSuccessfulItems();
				
				m_HtmlStringBuilder.Append(m_SlashTable);
			}
			if (m_successedItemNumber != 0)
			{
				//Does the MFG file has at least 1 attachment?
			
				bool mfgFileHasAttachments = false;
	
				// The attachment table appears for every import. For an export it appears only
				// when the file path ends in ".dwf", regardless of letter case. In either case at least one
				// successful item must have attachments.
				if (m_summaryType == SummaryTypeEnum.ImportSummary)
				{
					mfgFileHasAttachments = HasAttachments();
				}
				else
				{
				    // The suffix starts at the last dot: "part.DWF" gives ".DWF", which matches; a
				    // path without a dot gives an empty suffix and no table.
				    int i=FilePath.LastIndexOf(".");
					string suffix = i < 0 ? "" : FilePath.Substring(i);
					if (String.Equals(suffix, ".dwf", StringComparison.OrdinalIgnoreCase))//if the dwf file is mfgBom file
					{
						mfgFileHasAttachments = HasAttachments();
					}
				}
				if(mfgFileHasAttachments)
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_Nbsp).Append(m_SlashDiv);

					m_HtmlStringBuilder.Append(m_Div).Append(m_itemsAttachment).Append(m_SlashDiv);
					
					m_HtmlStringBuilder.Append(m_TableStyle);

					m_HtmlStringBuilder.Append(m_Tr);
					
					// Header of the attachment table; GenerateAttachments adds rows whose first
					// cell spans the item's attachment rows.
					m_HtmlStringBuilder.Append(m_TdWidth5).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
						.Append(m_Strong).Append(m_Underline).Append(m_Font)
						.Append(m_itemNumber).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
					m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
						.Append(m_Strong).Append(m_Underline).Append(m_Font)
						.Append(m_attachment_comments).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
					
					m_HtmlStringBuilder.Append(m_SlashTr);
					
					GenerateAttachments();
				
					m_HtmlStringBuilder.Append(m_SlashTable);
				}
			}	
			
			// One row per stored reason follows, so an item with two distinct reasons appears
			// twice although the count above counts it once.
			if (m_itemFailureReasons.Count != 0)
			{
				m_HtmlStringBuilder.Append(m_Div).Append(m_Nbsp).Append(m_SlashDiv);

				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_itemsNotExported2).Append(m_SlashDiv);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_itemsNotImported2).Append(m_SlashDiv);
				}

				m_HtmlStringBuilder.Append(m_TableStyle);

				m_HtmlStringBuilder.Append(m_Tr);

				m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_itemNumber).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				m_HtmlStringBuilder.Append(m_TdWidth2).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
					.Append(m_Strong).Append(m_Underline).Append(m_Font)
					.Append(m_title).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_HtmlStringBuilder.Append(m_TdWidth3).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
						.Append(m_Strong).Append(m_Underline).Append(m_Font)
						.Append(m_exportFailedReason).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				}
				else
				{
					m_HtmlStringBuilder.Append(m_TdWidth3).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight)
						.Append(m_Strong).Append(m_Underline).Append(m_Font)
						.Append(m_importRestriction).Append(m_SlashFont).Append(m_SlashUnderline).Append(m_SlashStrong).Append(m_SlashDiv).Append(m_SlashTd);
				}
				
				m_HtmlStringBuilder.Append(m_SlashTr);

				GenerateFailedItems();
				
				m_HtmlStringBuilder.Append(m_SlashTable);
			}

			m_HtmlStringBuilder.Append(m_SlashBody).Append(m_SlashHtml);
			
			m_finalHTMLString = m_HtmlStringBuilder.ToString();

			// Runs after m_finalHTMLString is set, since that field is what gets written.
			WriteTempHtmlFile();
			#endregion
		}

		private void WriteTempHtmlFile()
		{
			// GetTempPath ends with a directory separator, so plain concatenation builds the
			// folder path.
			string tempFolder = System.IO.Path.GetTempPath();
			// Format N gives 32 hex digits without dashes, a fresh folder name on every call, so
			// reports never share a file.
			string baseName = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(tempFolder + baseName);
			
			m_tempHtmlFilePath = tempFolder + baseName + @"\" + Resource.Summary_Mail_summary_filename;

			// AppendText creates the file; since the folder is new, the file holds only this
			// report.
			using (StreamWriter sw = File.AppendText(m_tempHtmlFilePath))
			{
				sw.Write(m_finalHTMLString);
				sw.Flush();
				sw.Close();
			}
		}

		private void GenerateMail()
		{
			m_mailBody = "";
			m_mailSubject = "";

			m_mailBodyStringBuilder = new System.Text.StringBuilder();

			// Success means at least one distinct item succeeded, however many failed.
			if (m_successedItemNumber == 0)
			{
				m_succeed = false;
			}
			else
			{
				m_succeed = true;
			}
			

			// Export subjects end with the created or failed text; import subjects carry only the
			// file path.
			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_mailSubject = m_mailSubject + m_mailSubjectExportFile + m_filePath;

				if (m_succeed)
				{
					m_mailSubject += m_created;
				}
				else
				{
					m_mailSubject += m_failed;
				}
			}
			else
			{
				m_mailSubject = m_mailSubject + m_mailSubjectImportFile + m_filePath;
			}
			
			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				if (m_succeed)
				{
					m_mailBodyStringBuilder.Append(m_mail_export_file_succeed);
				}
				else
				{
					m_mailBodyStringBuilder.Append(m_mail_export_file_failed);
				}
			}
			else
			{
				if (m_succeed)
				{
					m_mailBodyStringBuilder.Append(m_mail_import_file_succeed);
				}
				else
				{
					m_mailBodyStringBuilder.Append(m_mail_import_file_failed);
				}
			}
			
			m_mailBodyStringBuilder.Append(m_BreakLine).Append(m_BreakLine);
			
			m_mailBodyStringBuilder.Append(m_summary);
			m_mailBodyStringBuilder.Append(m_BreakLine);
			
			// Same visibility rules as the HTML summary rows, written as plain lines ended by
			// CRLF; the file path and indicator are added without HTML encoding.
			if (m_successedItemNumber != 0 || m_summaryType == SummaryTypeEnum.ImportSummary)
			{
				m_mailBodyStringBuilder.Append(m_successedItemNumber);
				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_mailBodyStringBuilder.Append(m_itemsSuccessfullyExported);
				}
				else
				{
					m_mailBodyStringBuilder.Append(m_itemsSuccessfullyImported);
				}
				m_mailBodyStringBuilder.Append(m_BreakLine);
			}
				
			if (m_itemFailureReasons.Count != 0 || m_summaryType == SummaryTypeEnum.ImportSummary)
			{
				m_mailBodyStringBuilder.Append(m_itemFailureReasons.Count);
				if (m_summaryType == SummaryTypeEnum.ExportSummary)
				{
					m_mailBodyStringBuilder.Append(m_itemsNotExported);
				}
				else
				{
					m_mailBodyStringBuilder.Append(m_itemsNotImported);
				}
				m_mailBodyStringBuilder.Append(m_BreakLine);
			}

			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_mailBodyStringBuilder.Append(m_exportedOn);
			}
			else
			{
				m_mailBodyStringBuilder.Append(m_importedOn);
			}
			
			m_mailBodyStringBuilder.Append(System.DateTime.Today.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern)).Append(m_BreakLine);

			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_mailBodyStringBuilder.Append(m_exportedToFile);
			}
			else
			{
				m_mailBodyStringBuilder.Append(m_importedFromFile);
			}
			
			m_mailBodyStringBuilder.Append(m_filePath);

			if (!m_succeed)
			{
				m_mailBodyStringBuilder.Append(m_failed);
			}
			
			m_mailBodyStringBuilder.Append(m_BreakLine);
			
			if (m_summaryType == SummaryTypeEnum.ExportSummary && m_bomIndicator != Resource.BOMIndicator_Null)
			{
				m_mailBodyStringBuilder.Append(m_bomIndicatorString).Append(m_bomIndicator).Append(m_BreakLine);
			}

			m_mailBodyStringBuilder.Append(m_BreakLine);
			if (m_summaryType == SummaryTypeEnum.ExportSummary)
			{
				m_mailBodyStringBuilder.Append(m_mail_export_html_attachment);
			}
			else
			{
				m_mailBodyStringBuilder.Append(m_mail_import_html_attachment);
			}

			// Only a successful export adds the line about the attached file.
			if (m_summaryType == SummaryTypeEnum.ExportSummary && m_succeed)
			{
				m_mailBodyStringBuilder.Append(m_BreakLine).Append(m_BreakLine);
				m_mailBodyStringBuilder.Append(m_mail_file_attachment);
			}

			m_mailBody = m_mailBodyStringBuilder.ToString();
		}

		/// <summary>
		/// Depth-first over the whole tree, including below failed nodes, filling the counters,
		/// flags and failure map. A node with a null BOM list is neither counted nor descended
		/// into. An ItemIndex of -1 is skipped, but that node's children are still visited.
		/// </summary>
		private void CalculateItemNumber(BOMItemInfo parentBOM)
		{
			if (parentBOM == null)
			{
				return;
			}
			
			if (parentBOM.BOM == null)
			{
				return;
			}
			
			if (parentBOM.ItemIndex != -1)
			{
				if (parentBOM.Succeed)
				{
					// Rows count every successful occurrence, while the flag lets each index add
					// to m_successedItemNumber once: item 5 succeeding in two places gives 2 rows
					// and 1 item.
					m_successedItemRows++;
					if (m_successedItemFlag[parentBOM.ItemIndex] != ItemSuccessEnum.Succeed)
					{
						m_successedItemNumber++;
						m_successedItemFlag[parentBOM.ItemIndex] = ItemSuccessEnum.Succeed;
					}
				}
				else
				{
					// A failed occurrence records the node's server status and, when its tree
					// holds a restricted state, a client status chosen from the item's consumable
					// and obsolete flags.
					Restriction restriction = new Restriction();
					restriction.ServerRestriction = parentBOM.RestrictionStatus;

					if (parentBOM.TreeContainsRestrictedState)
					{
						ItemInfo item = m_finalItemInfo[parentBOM.ItemIndex];
						// Neither consumable nor obsolete blames the item itself; otherwise the
						// reason names its related items.
						if (!item.Consumable && !item.Obsolete)
						{
							restriction.ClientRestriction = ClientRestrictionStatus.NotReleasedOrObsolete;
						}
						else
						{
							restriction.ClientRestriction = ClientRestrictionStatus.RelatedItemsNotReleasedOrObsolete;
						}
					}

					List<Restriction> restrictions;
					// Contains uses Restriction's equality, so the same reason seen at two
					// positions is stored once for the item.
					if (m_itemFailureReasons.TryGetValue(parentBOM.ItemIndex, out restrictions))
					{
						if (!restrictions.Contains(restriction))
						{
							restrictions.Add(restriction);
						}
					}
					else
					{
						m_itemFailureReasons.Add(parentBOM.ItemIndex, new List<Restriction> { restriction });
					}
				}
			}

			int count = parentBOM.BOM.Count;
			
			if (count == 0)
			{
				return;
			}
			
			for (int i = 0; i < count; i++)
			{
				BOMItemInfo childBOM = parentBOM.BOM[i];
				CalculateItemNumber(childBOM);
			}
		}

		/// <summary>
		/// Returns HTML-encoded text for attachment countAttmt of tempItem, so callers append it as
		/// is. For an import it describes where the file went. For an export it is the encoded file
		/// name, or null when the item has no attachments.
		/// </summary>
		private string SetAttmtComment(int countAttmt, string filename, ItemInfo tempItem)
		{
			string attmtDescription = null;
			string htmlFileName = HtmlText(filename);
	
			if (m_summaryType == SummaryTypeEnum.ImportSummary)
			{
				// The renamed form is used only when the item has more than one attachment and the
				// stored original name differs from filename; a single renamed attachment takes
				// one of the branches below.
				if (tempItem.Attachments.Count > 1 && (tempItem.Attachments[countAttmt].OriginalName != filename))
				{
					attmtDescription = m_summaryattaFileTitle + htmlFileName + m_summaryattaSaveto + HtmlText(tempItem.Attachments[countAttmt].ImportFolder) + m_summaryattaInVault + "(" + HtmlText(tempItem.Attachments[countAttmt].OriginalName) + m_summaryattaRenameto + htmlFileName + ")";
				}
				else if (tempItem.Attachments[countAttmt].Resolution == ResolutionMethod.Overwrite)
				{
					attmtDescription = m_summaryattaFileTitle + htmlFileName + m_summaryattaFileupdate;
				}
				else
				{
					attmtDescription = m_summaryattaFileTitle + htmlFileName + m_summaryattaSaveto + HtmlText(tempItem.Attachments[countAttmt].ImportFolder) + m_summaryattaInVault;
				}
			}
			else
			{
				if (tempItem.Attachments.Count > 0)
				{
					attmtDescription = htmlFileName; 
				}
			}
			return attmtDescription; 
		}
		
		/// <summary>
		/// True as soon as any succeeded item has a non-empty attachment list; failed items never
		/// bring up the attachment table.
		/// </summary>
		private bool HasAttachments()
		{
			for (int i = 0; i < m_finalItemInfo.Count; i++)
			{
				if (m_successedItemFlag[i] == ItemSuccessEnum.Succeed)
				{
					ItemInfo item =(ItemInfo)m_finalItemInfo[i];
	
					if (item != null && item.Attachments!=null && item.Attachments.Count!=0)
					{
						return true;;					
					}
				}
				
			}
			return false;
		}

		/// <summary>
		/// Null stays null, which StringBuilder.Append adds as nothing; other values go through
		/// ToString and HtmlEncode, so "A&amp;B" becomes "A&amp;amp;B".
		/// </summary>
		private static string HtmlText(object value)
		{
			return value == null ? null : WebUtility.HtmlEncode(value.ToString());
		}

		#region TreeToArray
		/// <summary>
		/// Places each successful child of parentBOM on its own row at the given column, in child
		/// order, then recurses so its subtree fills the rows right below it at column + 1. Failed
		/// nodes and their subtrees get no rows, and ItemIndex -1 nodes are passed through. A root
		/// of -1 with child A holding leaf A1, then leaf B, gives rows [RMinus], [White, L],
		/// [RMinus].
		/// </summary>
		private void TreeToArray(BOMItemInfo parentBOM, ref int row, int column, ref PicArrayItem[ ][] picArray)
		{
			if (parentBOM == null)
			{
				return;
			}
			
			if (parentBOM.BOM == null)
			{
				return;
			}

			if (!parentBOM.Succeed && parentBOM.ItemIndex != -1)
			{
				return;
			}
			
			int count = parentBOM.BOM.Count;
			
			if (count == 0)
			{
				return;
			}
			
			for (int i = 0; i < count; i++)
			{
				BOMItemInfo childBOM = parentBOM.BOM[i];
				if (childBOM.Succeed)
				{
					// width counts every entry listed under this child and under its successful
					// descendants, failed ones included, and sets how many rows below get a
					// filler.
					int width = 0;
					List<BOMItemInfo> nowBOMArray = new List<BOMItemInfo>();
					List<BOMItemInfo> childArray = new List<BOMItemInfo>();
					nowBOMArray.Add(childBOM);
					//get width from current bom item
					GetWidth(ref nowBOMArray, ref childArray, ref width);
					nowBOMArray.Clear();
					childArray.Clear();
					// Top-level children get RMinus with blank cells below, since column 0 draws
					// no connecting line.
					if (column == 0)
					{
						picArray[row][column].pictureType = PictureEnum.RMinus;
						//add white
						for (int j = 1; j <= width; j++)
						{
							// Keeps fillers inside the allocated rows when width reaches past
							// them.
							if (j + row < m_successedItemRows)
							{
								picArray[j + row][column].pictureType = PictureEnum.White;
							}
						}
					}
					else if (childBOM.BOM.Count == 0)
					{
						if (i == (count - 1))
						{
							picArray[row][column].pictureType = PictureEnum.L;
						}
						else
						{
							picArray[row][column].pictureType = PictureEnum.T;
						}
					}
					else
					{
						if (i == (count - 1))
						{
							picArray[row][column].pictureType = PictureEnum.LMinus;
							for (int j = 1; j <= width; j++)
							{
								if (j + row < m_successedItemRows)
								{
									picArray[j + row][column].pictureType = PictureEnum.White;
								}
							}
						}
						else
						{
							picArray[row][column].pictureType = PictureEnum.TMinus;
							for (int j = 1; j <= width; j++)
							{
								if (j + row < m_successedItemRows)
								{
									picArray[j + row][column].pictureType = PictureEnum.I;
								}
							}
						}
					}
					// The item index always goes into column 0, whatever column holds the node's
					// picture; ArrayToString and GenerateTitleTypeUnit read it there.
					picArray[row][0].itemIndex = childBOM.ItemIndex;
					row = row + 1;
					
					
					TreeToArray(childBOM, ref row, column + 1, ref picArray);

				}
			}
		}
		#endregion
		#region RefinePicArray
		private void RefinePicArray(ref PicArrayItem[ ][] picArray, int rows, int columns)
		{
			//for the last row
			
			for (int j = 0; j < columns; j++)
			{
				int i = rows - 1;
				
				if (picArray[i][j].pictureType == PictureEnum.I)
				{
					picArray[i][j].pictureType = PictureEnum.White;
				}
				else if (picArray[i][j].pictureType == PictureEnum.T)
				{
					picArray[i][j].pictureType = PictureEnum.L;
				}
				else if (picArray[i][j].pictureType == PictureEnum.TMinus)
				{
					picArray[i][j].pictureType = PictureEnum.LMinus;
				}
				
				for (int k=rows-1;k>=0;k--)
				{
					if (k != i)
					{
						if (picArray[k+1][j].pictureType == PictureEnum.White 
						|| picArray[k+1][j].pictureType == PictureEnum.RMinus 
						|| picArray[k+1][j].pictureType == PictureEnum.Nothing)
						{
							if (picArray[k][j].pictureType == PictureEnum.I)
							{
								picArray[k][j].pictureType = PictureEnum.White;
							}
							else if (picArray[k][j].pictureType == PictureEnum.T)
							{
								picArray[k][j].pictureType = PictureEnum.L;
							}
							else if (picArray[k][j].pictureType == PictureEnum.TMinus)
							{
								picArray[k][j].pictureType = PictureEnum.LMinus;
							}
						}
					}
				}
			}
		}
		#endregion

		#region ArrayToString
		/// <summary>
		/// Writes one div per grid row into the open first cell, drawing pictures left to right up
		/// to the first Nothing cell. The node's own picture is followed by its encoded item
		/// number, while fillers carry no text. A row whose item is null writes nothing.
		/// </summary>
		private void ArrayToString(ref PicArrayItem[ ][] picArray, int rows, int columns)
		{
			ItemInfo item = null;
			for (int i = 0; i < rows; i++)
			{

				item = (ItemInfo)m_finalItemInfo[picArray[i][0].itemIndex];
				if (item != null)
				{
					m_HtmlStringBuilder.Append(m_Div);
					for (int j = 0; j < columns && picArray[i][j].pictureType != PictureEnum.Nothing; j++)
					{
						switch (picArray[i][j].pictureType)
						{
							case PictureEnum.I :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_I).Append(m_ImgRight);
							break;
							
							case PictureEnum.L :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_L).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
							break;
							
							case PictureEnum.LMinus :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_Lminus).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
							break;
							
							case PictureEnum.RMinus :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_Rminus).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
							break;
							
							case PictureEnum.T :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_T).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
							break;
							
							case PictureEnum.TMinus :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_Tminus).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
							break;

							case PictureEnum.White :
							m_HtmlStringBuilder.Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight);
							break;

							default:
							
							break;
						}
					}
					m_HtmlStringBuilder.Append(m_SlashDiv);
				}
			}
		}
		#endregion

		#region GetDepth
		/// <summary>
		/// Walks the successful nodes level by level, one level per call, with ItemIndex -1 nodes
		/// passed through. depth grows once for each node that has a successful child, so it is at
		/// least the number of levels below the root: a root whose children A and B each have one
		/// successful leaf gives 3. parentArray gets a copy of childArray before recursing, because
		/// childArray is cleared at the next call.
		/// </summary>
		private void GetDepth(ref List<BOMItemInfo> parentArray, ref List<BOMItemInfo> childArray, ref int depth)
		{
			childArray.Clear();
			for (int i = 0; i < parentArray.Count; i++)
			{
				bool findSuccess = false;
				BOMItemInfo parentBOM = (BOMItemInfo)parentArray[i];
				if (parentBOM != null && parentBOM.BOM != null && (parentBOM.Succeed || parentBOM.ItemIndex == -1))
				{
					if (parentBOM.BOM.Count != 0)
					{
						for (int j = 0; j < parentBOM.BOM.Count; j++)
						{
							BOMItemInfo childBOM = (BOMItemInfo)parentBOM.BOM[j];
							if (childBOM.Succeed)
							{
								childArray.Add(childBOM);
								findSuccess = true;
							}
						}
					}
					if (findSuccess)
					{
						depth = depth + 1;
					}
				}
				
			}
			if (childArray.Count == 0)
			{
				return;
			}
			//copy childArray to parentArray and recursive
			parentArray.Clear();
			parentArray = new List<BOMItemInfo>(childArray);
			GetDepth(ref parentArray, ref childArray, ref depth);
		}
		#endregion

		#region GetWidth
		/// <summary>
		/// Same level walk as GetDepth, but adds the full BOM.Count of every successful node,
		/// failed children included, and walks only the successful children further. A node with 3
		/// children, one of them successful with 2 children, gives 5.
		/// </summary>
		private void GetWidth(ref List<BOMItemInfo> nowBOMArray, ref List<BOMItemInfo> childArray, ref int width)
		{
			childArray.Clear();
			for (int i = 0; i < nowBOMArray.Count; i++)
			{
				BOMItemInfo parentBOM = (BOMItemInfo)nowBOMArray[i];
				if (parentBOM != null && parentBOM.BOM != null && (parentBOM.Succeed || parentBOM.ItemIndex == -1))
				{
					if (parentBOM.BOM.Count != 0)
					{
						width = width + parentBOM.BOM.Count;
						for (int j = 0; j < parentBOM.BOM.Count; j++)
						{
							BOMItemInfo childBOM = (BOMItemInfo)parentBOM.BOM[j];
							if(childBOM.Succeed)
							{
								childArray.Add(childBOM);
							}
						}
					}
				}
				
			}
			if (childArray.Count == 0)
			{
				return;
			}
			//copy childArray to parentArray and recursive
			nowBOMArray.Clear();
			nowBOMArray = new List<BOMItemInfo>(childArray);
			GetWidth(ref nowBOMArray, ref childArray, ref width);
		}
		#endregion
		#region GenerateSuccessfulItems
		/// <summary>
		/// One number-and-title row per distinct successful item, in m_finalItemInfo order.
		/// </summary>
		private void GenerateSuccessfulItems()
		{
			for (int i = 0; i < m_finalItemInfo.Count; i++)
			{
				if (m_successedItemFlag[i] == ItemSuccessEnum.Succeed)
				{
					ItemInfo item =(ItemInfo)m_finalItemInfo[i];
					
					if (item != null)
					{
						m_HtmlStringBuilder.Append(m_Tr);
						m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd);
						m_HtmlStringBuilder.Append(m_TdWidth2).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Title)).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd);
						m_HtmlStringBuilder.Append(m_SlashTr);
					}
				}
			}
		}
		#endregion

		#region GenerateFailedItems
		/// <summary>
		/// Reason text is the server status string when it is non-empty. For a Released status
		/// without text it is the client restriction text, else the item's conflict text joined
		/// with " - ", else the enum name; any other status falls back to its enum name.
		/// </summary>
		private void GenerateFailedItems()
		{
			foreach (KeyValuePair<int, List<Restriction> > p in m_itemFailureReasons)
			{
				foreach (Restriction res in p.Value)
				{
					m_HtmlStringBuilder.Append(m_Tr);
					m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(m_finalItemInfo[p.Key].Number)).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd);
					m_HtmlStringBuilder.Append(m_TdWidth2).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(m_finalItemInfo[p.Key].Title)).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd);

					String restrictionString = ItemInfo.ServerRestrictionString(res.ServerRestriction);
					if (String.IsNullOrEmpty(restrictionString))
					{
						if (res.ServerRestriction == RestrictionStatus.Released)
						{
							if (res.ClientRestriction == ClientRestrictionStatus.NotReleasedOrObsolete)
							{
								restrictionString = Resource.Restriction_NotReleasedOrObsolete;
							}
							else if (res.ClientRestriction == ClientRestrictionStatus.RelatedItemsNotReleasedOrObsolete)
							{
								restrictionString = Resource.Restriction_RelatedItemsNotReleasedOrObsolete;
							}
							else
							{
								restrictionString = m_finalItemInfo[p.Key].ConflictString(" - ");
								if (String.IsNullOrEmpty(restrictionString))
								{
									restrictionString = res.ServerRestriction.ToString();
								}
							}
						}
						else
						{
							restrictionString = res.ServerRestriction.ToString();
						}
					}

					m_HtmlStringBuilder.Append(m_TdWidth1).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(restrictionString)).Append(m_SlashFont).Append(m_SlashDiv).Append(m_SlashTd);
					m_HtmlStringBuilder.Append(m_SlashTr);
				}
			}
		}
		#endregion

		#region GenerateTitleTypeUnit
		/// <summary>
		/// Writes one cell of the tree table with one div per grid row, in the same order and with
		/// the same null-item skip as ArrayToString, so each value sits beside its tree row.
		/// </summary>
		private void GenerateTitleTypeUnit(ref PicArrayItem[ ][] picArray, int rows, int columns, ColumnEnum columnType)
		{
			ItemInfo item = null;
			switch (columnType)
			{
				case ColumnEnum.Title:
				m_HtmlStringBuilder.Append(m_TdWidth2);
				break;

				case ColumnEnum.Type:
				m_HtmlStringBuilder.Append(m_TdWidth3);
				break;

				case ColumnEnum.Unit:
				m_HtmlStringBuilder.Append(m_TdWidth4);
				break;
			}

			for (int i = 0; i < rows; i++)
			{
				item = (ItemInfo)m_finalItemInfo[picArray[i][0].itemIndex];
				if (item != null)
				{
					m_HtmlStringBuilder.Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight);
					switch (columnType)
					{
						case ColumnEnum.Title:
						m_HtmlStringBuilder.Append(m_Font).Append(HtmlText(item.Title)).Append(m_SlashFont);
						break;

						case ColumnEnum.Type:
						m_HtmlStringBuilder.Append(m_Font).Append(HtmlText(item.DisplayType)).Append(m_SlashFont);
						break;

						case ColumnEnum.Unit:
						m_HtmlStringBuilder.Append(m_Font).Append(HtmlText(item.UoM)).Append(m_SlashFont);
						break;
					}
					m_HtmlStringBuilder.Append(m_SlashDiv);
				}
			}
			m_HtmlStringBuilder.Append(m_SlashTd);
		}
		#endregion
		#region GenerateAttachments
		/// <summary>
		/// For each successful item the number cell spans its attachment rows: ROWSPAN is the
		/// attachment count + 1, so 2 attachments give 3, and each attachment gets its own
		/// following row. Items without attachments get a one-row cell plus the no-attachments
		/// text.
		/// </summary>
		private void GenerateAttachments()
		{
			for (int i = 0; i < m_finalItemInfo.Count; i++)
			{
				if (m_successedItemFlag[i] == ItemSuccessEnum.Succeed)
				{
					ItemInfo item =(ItemInfo)m_finalItemInfo[i];
	
					if (item != null)
					{
						// A null list counts as 0 attachments, giving a span of 1.
						int countItems = (item.Attachments == null ? 1 : item.Attachments.Count + 1);
						string itemCont = countItems.ToString();
						if (m_summaryType == SummaryTypeEnum.ImportSummary)
						{
							if (item.Attachments != null && item.Attachments.Count != 0)
							{
								//Left Column...
								m_HtmlStringBuilder.Append(m_TdSeparateLeft).Append(itemCont).Append(m_TdSeparateRight).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
								m_HtmlStringBuilder.Append(m_SlashDiv);
								
								m_HtmlStringBuilder.Append(m_SlashTd);

								for (int j = 0; j < item.Attachments.Count; j++)
								{
									m_HtmlStringBuilder.Append(m_Tr);
									
									m_HtmlStringBuilder.Append(m_TdWidth1);

									m_HtmlStringBuilder.Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight);
									// The name after the last backslash; with none, LastIndexOf
									// returns -1 and the whole name is kept, so dir\part.pdf gives
									// part.pdf.
									string fileName = item.Attachments[j].Name.Substring(item.Attachments[j].Name.LastIndexOf(@"\") + 1);
									string comment = SetAttmtComment(j, fileName, item); 
									m_HtmlStringBuilder.Append(m_Font).Append(comment).Append(m_SlashFont);
								
									
									m_HtmlStringBuilder.Append(m_SlashTd);
									m_HtmlStringBuilder.Append(m_SlashDiv);

									m_HtmlStringBuilder.Append(m_SlashTr);

								}
							}
							else
							{
								int row = 1;
								m_HtmlStringBuilder.Append(m_Tr);
								
								m_HtmlStringBuilder.Append(m_TdSeparateLeft).Append(row.ToString()).Append(m_TdSeparateRight).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
								m_HtmlStringBuilder.Append(m_SlashDiv);
								m_HtmlStringBuilder.Append(m_SlashTd);
								
								m_HtmlStringBuilder.Append(m_TdWidth5).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(m_summaryattaNoAttachments).Append(m_SlashFont);
								
								m_HtmlStringBuilder.Append(m_SlashDiv);
								m_HtmlStringBuilder.Append(m_SlashTd);

								m_HtmlStringBuilder.Append(m_SlashTr);
							}
						}
						else
						{
							if (item.Attachments != null && item.Attachments.Count != 0)
							{
								//Left Column...
								m_HtmlStringBuilder.Append(m_TdSeparateLeft).Append(itemCont).Append(m_TdSeparateRight).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
								m_HtmlStringBuilder.Append(m_SlashDiv);
								
								m_HtmlStringBuilder.Append(m_SlashTd);

								for (int j = 0; j < item.Attachments.Count; j++)
								{
									m_HtmlStringBuilder.Append(m_Tr);
									
									m_HtmlStringBuilder.Append(m_TdWidth1);

									m_HtmlStringBuilder.Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight);
									string curFileName = item.Attachments[j].Name.Substring(item.Attachments[j].Name.LastIndexOf(@"\") + 1);
									string curComment = String.Empty;
									// Cloaked export attachments show the not-accessible text
									// instead of their name.
									if (item.Attachments[j].Cloaked)
									{
										curComment = m_summaryattaFileNotAccess;
									}
									else
									{
										curComment = SetAttmtComment(j, curFileName, item); 
									}

									m_HtmlStringBuilder.Append(m_Font).Append(curComment).Append(m_SlashFont);
								
									
									m_HtmlStringBuilder.Append(m_SlashTd);
									m_HtmlStringBuilder.Append(m_SlashDiv);

									m_HtmlStringBuilder.Append(m_SlashTr);

								}
							}
							else
							{
								int row = 1;
								m_HtmlStringBuilder.Append(m_TdSeparateLeft).Append(row.ToString()).Append(m_TdSeparateRight).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(HtmlText(item.Number)).Append(m_SlashFont);
								m_HtmlStringBuilder.Append(m_SlashDiv);
								m_HtmlStringBuilder.Append(m_SlashTd);

								m_HtmlStringBuilder.Append(m_TdWidth5).Append(m_Div).Append(m_ImgLeft).Append(m_src).Append(m_White).Append(m_ImgRight).Append(m_Font).Append(m_summaryattaNoAttachments).Append(m_SlashFont);
								m_HtmlStringBuilder.Append(m_SlashDiv);
								m_HtmlStringBuilder.Append(m_SlashTd);

								m_HtmlStringBuilder.Append(m_SlashTr);
							}
						}

					}
				}
			}
		}
		#endregion
		#endregion

	}

}
