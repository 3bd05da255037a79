/*
 * Wraps one Document Manager configuration and reads its custom properties and its PNG preview.
 * Each read is logged from start to end. Failures are logged and not thrown, so callers get empty
 * arrays rather than exceptions. The wrapped object is only set through the internal constructor.
 */
using System;
using System.Collections.Generic;
using SolidWorks.Interop.swdocumentmgr;

namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// Wraps one configuration of a document: its custom properties and its preview.
    /// </summary>
    public class Configuration
    {
        private static Logger myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public Configuration()
        {
        }

        /// <summary>
        /// The public constructor leaves the wrapped object null; then Name gives null and both
        /// methods hit a caught exception and return empty arrays.
        /// </summary>
        internal Configuration(ISwDMConfiguration configuration)
        {
            SwDMConfiguration = configuration;
        }

        public Application Application { get; set; }

        public Document Document { get; set; }

        internal ISwDMConfiguration SwDMConfiguration { get; set; }

        public string Name => SwDMConfiguration?.Name;

        public CustomProperty[] GetCustomProperties()
        {
            var lProperties = new List<CustomProperty>();
            try
            {
                myLogger.Start();
                var names = SwDMConfiguration.GetCustomPropertyNames() as string[];
                // A null name list yields an empty array, not null.
                if (names == null) return lProperties.ToArray();
                foreach (var name in names)
                {
                    SwDmCustomInfoType binfoType;
                    string bresolvedValue;
                    string val = SwDMConfiguration.GetCustomPropertyValues(name, out binfoType, out bresolvedValue);
                    var lProperty = new CustomProperty();
                    // If one property throws, the loop stops, but the catch falls through to the
                    // return, so properties read before it are still returned.
                    lProperty.ConvertToProperties(name, binfoType, val, bresolvedValue);
                    lProperties.Add(lProperty);
                }
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
            }
            finally
            {
                myLogger.End();
            }
            return lProperties.ToArray();
        }

        public byte[] GetPreview()
        {
            try
            {
                myLogger.Start();
                SwDmPreviewError previewError;
                var bytes = SwDMConfiguration.GetPreviewPNGBitmapBytes(out previewError) as byte[];
                // A preview error or a result that is not a byte array gives an empty array, so
                // failure looks like no preview.
                return previewError == SwDmPreviewError.swDmPreviewErrorNone && bytes != null ? bytes : new byte[0];
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
                return new byte[0];
            }
            finally
            {
                myLogger.End();
            }
        }
    }
}
