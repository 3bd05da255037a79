/*
 * Parses thumbnail source settings from strings into an enabled flag, a quality and a maximum
 * size, then forces them into range for each source kind. Each derived Construct starts from its
 * class defaults and lets the shared base Construct overwrite fields from non-blank strings. It
 * then corrects out-of-range numbers. A conversion failure in the base step disables the source
 * and logs the error, and any numbers already set are kept.
 */
using System;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
	public abstract class BaseThumbnailSourceCfg
	{
		public bool Enabled { get; protected set; }
		public short OptimizedQuality { get; protected set; }
		public short MaxSize { get; protected set; }

		protected static void Construct(BaseThumbnailSourceCfg tSource, string enabled, string optimizedQuality, string maxSize)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(enabled))
				{
					tSource.Enabled = Convert.ToBoolean(enabled);
				}

				// The quality and size strings are read only when the source ends up enabled, so a
				// disabled source keeps its class defaults.
				if (tSource.Enabled)
				{
					if (!string.IsNullOrWhiteSpace(optimizedQuality))
						tSource.OptimizedQuality = Convert.ToInt16(optimizedQuality);

					if (!string.IsNullOrWhiteSpace(maxSize))
						tSource.MaxSize = Convert.ToInt16(maxSize);
				}
			}
			catch (Exception ex)
			{
				tSource.Enabled = false;
				JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log.Logging.LogError(ex.ToString());
			}
		}
	}

	public class FileThumbnailSourceCfg: BaseThumbnailSourceCfg
	{
		public FileThumbnailSourceCfg()
		{
			Enabled = true;
			OptimizedQuality = -1;
			MaxSize = -1;
			AllowScaleUp = false;
		}

		public bool AllowScaleUp { get; protected set; }

		public static FileThumbnailSourceCfg Construct(string enabled, string optimizedQuality, string maxSize, string allowScaleUp)
		{
			var fileSource = new FileThumbnailSourceCfg();

			BaseThumbnailSourceCfg.Construct(fileSource, enabled, optimizedQuality, maxSize);

			if (fileSource.OptimizedQuality < 1 || fileSource.OptimizedQuality > 100)
				fileSource.OptimizedQuality = -1;

			// For example, "5" gives -1, "300" gives 256 and "128" stays 128.
			if (fileSource.MaxSize < 10)
				fileSource.MaxSize = -1;
			else if (fileSource.MaxSize > 256)
				fileSource.MaxSize = 256;

			// This conversion is outside the base try block, so an unparseable allowScaleUp string
			// makes Construct throw instead of disabling the source.
			if (!string.IsNullOrWhiteSpace(allowScaleUp))
				fileSource.AllowScaleUp = Convert.ToBoolean(allowScaleUp);

			return fileSource;
		}
	}

	public class WindowsShellThumbnailSourceCfg : BaseThumbnailSourceCfg
	{
		public WindowsShellThumbnailSourceCfg()
		{
			Enabled = false;
			OptimizedQuality = 75;
			MaxSize = 256;
		}

		public static WindowsShellThumbnailSourceCfg Construct(string enabled, string optimizedQuality, string maxSize)
		{
			var wsSource = new WindowsShellThumbnailSourceCfg();

			BaseThumbnailSourceCfg.Construct(wsSource, enabled, optimizedQuality, maxSize);

			if (wsSource.OptimizedQuality < 1 || wsSource.OptimizedQuality > 100)
				wsSource.OptimizedQuality = 75;

			// Unlike the file source, any out-of-range size falls back to 256. For example, "5"
			// gives 256.
			if (wsSource.MaxSize < 10 || wsSource.MaxSize > 256)
				wsSource.MaxSize = 256;

			return wsSource;
		}
	}
}
