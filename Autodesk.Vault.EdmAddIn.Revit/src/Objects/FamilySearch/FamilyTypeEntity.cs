/*
 * Represents one named type inside a Revit family file as a Vault entity, tied to the file
 * iteration that holds it. ConvertToEntities turns search hits, each a family file vault path plus
 * a type name, into these entities: it looks the paths up in Vault and wraps each file iteration
 * it finds. Identity is split. The master id comes from the family file, so types from one file
 * share it, while the iteration id is made up per instance on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    public class FamilyTypeEntity : IEntity, ICloneable, IComparable
    {
        /// <summary>
        /// Static but not readonly; it is read from resources once, when the type is initialized,
        /// and serves as the display name of the entity class.
        /// </summary>
        public static string FAMILYTYPEECLASSDISPLAYNAME = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.FamilySearch_FamilyTypeEntityName;
        public const string FAMILYTYPEECLASSID = "FamilyType";

        private EntityClass m_eClass;
        private Connection m_vltConn;
        private string m_familyFileVaultPath = string.Empty;
        private string m_familyFileLocalPath = string.Empty;
        /// <summary>
        /// Set by the constructor and replaceable through FamilyFileIteration; EntityMasterId and
        /// CompareTo read through it, so it must not be null when they are used.
        /// </summary>
        private FileIteration m_familyFileIteration;

        private string m_familyTypeName;
        private long? m_entityIterationId;

        public FileIteration FamilyFileIteration
        {
            get
            {
                return m_familyFileIteration;
            }
            set
            {
                this.m_familyFileIteration = value;
            }
        }

        public string FamilyFileVaultPath
        {
            get
            {
                return m_familyFileVaultPath;
            }
        }
        public string FamilyFileLocalPath
        {
            get
            {
                return m_familyFileLocalPath;
            }
            set
            {
                this.m_familyFileLocalPath = value;
            }
        }

        public string FamilyTypeName
        {
            get
            {
                return m_familyTypeName;
            }
        }

        public FamilyTypeEntity(Connection conn, FileIteration familyFileIteration, string familyFileVaultPath, string familyTypeName)
        {
            this.m_vltConn = conn;
            this.m_familyFileVaultPath = familyFileVaultPath;
            this.m_familyFileIteration = familyFileIteration;
            this.m_familyTypeName = familyTypeName;
        }

        public EntityClass EntityClass
        {
            get
            {
                // Created once per instance on first read, with the type class id as both id and
                // name and all Boolean arguments false; Clone copies the cached object.
                if (m_eClass == null)
                {
                    m_eClass = new EntityClass(FAMILYTYPEECLASSID, FAMILYTYPEECLASSID,
                    FAMILYTYPEECLASSDISPLAYNAME, false, false, false, false, false, false, false, false, false, false);
                }
                return m_eClass;
            }
        }

        public long EntityIterationId
        {
            get
            {
                // Mixes a fresh GUID with the type name, so two entities for the same type of the
                // same file get different ids. The value is cached after the first read, and Clone
                // carries it over only if it was already generated.
                if (m_entityIterationId == null)
                {
                    m_entityIterationId = EntityIDGenerator.Generate(this.EntityClass, @"" + Guid.NewGuid().ToString()
                    + ":" + this.EntityName);
                }
                return m_entityIterationId.Value;
            }
        }

        public long EntityMasterId
        {
            get
            {
                // Borrowed from the family file, so every type of one file reports the same master
                // id.
                return this.FamilyFileIteration.EntityMasterId;
            }
        }

        public string EntityName
        {
            get
            {
                return m_familyTypeName;
            }
        }

        public bool IsCloaked => false;

        public Link LinkInfo
        {
            get
            {
                return null;
            }
            set
            {
                //Do nothing
            }
        }

        public object Clone()
        {
            // FamilyFileLocalPath is not passed on, so a clone starts with an empty local path.
            return new FamilyTypeEntity(m_vltConn, m_familyFileIteration, m_familyFileVaultPath, m_familyTypeName)
            {
                m_eClass = this.m_eClass,
                m_entityIterationId = this.m_entityIterationId
            };
        }

        public int CompareTo(object obj)
        {
            FamilyTypeEntity ftEntity = obj as FamilyTypeEntity;
            if (ftEntity != null)
            {
                // Orders only by family file iteration, so two types from one file compare as that
                // iteration against itself; any other object, including null, throws
                // ArgumentException.
                return this.FamilyFileIteration.CompareTo(ftEntity.FamilyFileIteration);
            }
            throw new ArgumentException();
        }

        public static List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity> ConvertToEntities(List<FSFamilyType> familyTypes)
        {
            List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity> resultEntities = new List<IEntity>();
            // An empty input skips the vault lookup and returns an empty list.
            if (familyTypes.Any())
            {
                var vaultPath = ClassFactory.Resolve<IVaultPath>();
                var vaultFiles = vaultPath.GetVaultFilesByVaultPaths(familyTypes.Select(familyType => familyType.FamilyFileVaultPath).ToList());

                // Results are matched to inputs by index, so vaultFiles[i] is paired with
                // familyTypes[i]. A null lookup result, or a conversion that yields null, is
                // skipped, so the output can be shorter than the input. For example, three hits
                // whose second path is not found give two entities.
                for (var i = 0; i < vaultFiles.Count; i++)
                {
                    FileIteration fileIteration = null;
                    if (vaultFiles[i] != null)
                    {
                        fileIteration = (FileIteration)vaultFiles[i].FileVersion.ConvertToVdfIEntity(VaultConnectionMgr.Instance.VaultConnection);
                    }

                    if (fileIteration != null)
                    {
                        resultEntities.Add(new FamilyTypeEntity(VaultConnectionMgr.Instance.VaultConnection,
                            fileIteration, familyTypes[i].FamilyFileVaultPath, familyTypes[i].FamilyTypeName));
                    }
                }
            }
            return resultEntities;
        }
    }
}
