// Stand-in for the document server's category administration (Autodesk.Connectivity.WebServices.CategoryService):
// adds, updates, copies and deletes categories, sets an entity class's default category and the
// property definitions and behaviors assigned to a category, and an entity class's category
// assignment rules. A category still used by an item cannot be deleted.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class CategoryService
    {
        public Cat AddCategory(string entityClassId, string name, int color, string descr)
        {
            return Write((d, u) =>
            {
                if (d.Cats.Any(c => c.EntClassId == entityClassId && c.Name == name))
                    throw Fault(ErrorAlreadyExists, "A category named '" + name + "' already exists.");
                Cat cat = new Cat { Id = d.NewId(), Name = name, SysName = name, Descr = descr, Color = color, EntClassId = entityClassId };
                if (!d.Cats.Any(c => c.EntClassId == entityClassId))
                    cat.IsDflt = true;
                d.Cats.Add(cat);
                return cat;
            });
        }

        public Cat UpdateCategory(long id, string name, int color, string descr)
        {
            return Write((d, u) =>
            {
                Cat cat = Find(d, id);
                if (d.Cats.Any(c => c.Id != id && c.EntClassId == cat.EntClassId && c.Name == name))
                    throw Fault(ErrorAlreadyExists, "A category named '" + name + "' already exists.");
                cat.Name = name;
                cat.Color = color;
                cat.Descr = descr;
                return cat;
            });
        }

        /// <summary> Deletes the category; returns the ids of the items that still use it, and deletes nothing when there are any. </summary>
        public long[] DeleteCategory(long id)
        {
            return Write((d, u) =>
            {
                Cat cat = Find(d, id);
                long[] users = d.Items.Where(i => i.CatId == id).Select(i => i.Id).ToArray();
                if (users.Length > 0)
                    return users;
                d.Cats.Remove(cat);
                d.CatPropDefs.RemoveAll(c => c.CatId == id);
                d.CatBhvs.RemoveAll(b => b.CatId == id);
                if (cat.IsDflt)
                {
                    Cat next = d.Cats.FirstOrDefault(c => c.EntClassId == cat.EntClassId);
                    if (next != null)
                        next.IsDflt = true;
                }
                return new long[0];
            });
        }

        public void SetDefaultCategory(long id)
        {
            Write((d, u) =>
            {
                Cat cat = Find(d, id);
                foreach (Cat other in d.Cats.Where(c => c.EntClassId == cat.EntClassId))
                    other.IsDflt = other.Id == id;
            });
        }

        public long[] GetPropertyDefinitionIdsByCategoryId(long id)
        {
            return Read((d, u) =>
            {
                CatPropDefs assigned = d.CatPropDefs.FirstOrDefault(c => c.CatId == id);
                return assigned == null ? new long[0] : assigned.PropDefIds.ToArray();
            });
        }

        public void SetPropertyDefinitionIdsOfCategory(long id, long[] propDefIds)
        {
            Write((d, u) =>
            {
                Find(d, id);
                d.CatPropDefs.RemoveAll(c => c.CatId == id);
                d.CatPropDefs.Add(new CatPropDefs { CatId = id, PropDefIds = (propDefIds ?? new long[0]).Distinct().ToArray() });
            });
        }

        /// <summary> The assignments of one kind of behavior, to every category. </summary>
        public CatBhv[] GetCategoryBehaviors(string kind)
        {
            return Read((d, u) => d.CatBhvs.Where(b => b.Kind == kind)
                .Select(b => new CatBhv { CatId = b.CatId, Kind = b.Kind, BhvId = b.BhvId, IsDflt = b.IsDflt }).ToArray());
        }

        /// <summary> Replaces the behaviors of one kind assigned to a category; the default (0 for none) must be among them. </summary>
        public void SetCategoryBehaviors(long catId, string kind, long[] behaviorIds, long defaultBehaviorId)
        {
            Write((d, u) =>
            {
                Find(d, catId);
                long[] ids = (behaviorIds ?? new long[0]).Distinct().ToArray();
                if (defaultBehaviorId != 0 && !ids.Contains(defaultBehaviorId))
                    throw Fault(ErrorNotFound, "The default behavior " + defaultBehaviorId + " is not assigned.");
                d.CatBhvs.RemoveAll(b => b.CatId == catId && b.Kind == kind);
                foreach (long id in ids)
                    d.CatBhvs.Add(new CatBhv { CatId = catId, Kind = kind, BhvId = id, IsDflt = id == defaultBehaviorId });
            });
        }

        /// <summary> The category rules of an entity class; none (and not applied to new entities) until some are saved. </summary>
        public CatRuleCfg GetCategoryRuleConfiguration(string entityClassId)
        {
            return Read((d, u) =>
            {
                CatRuleCfg cfg = d.CatRuleCfgs.FirstOrDefault(c => c.EntClassId == entityClassId);
                return cfg ?? new CatRuleCfg { EntClassId = entityClassId, ApplyToNew = false, Rules = new CatRule[0] };
            });
        }

        /// <summary> Replaces the category rules of an entity class; each rule's category must be one of the class's; rules get new ids. </summary>
        public CatRuleCfg SetCategoryRuleConfiguration(string entityClassId, bool applyToNew, CatRule[] rules)
        {
            return Write((d, u) =>
            {
                CatRule[] stored = (rules ?? new CatRule[0]).Select(r =>
                {
                    Cat cat = Find(d, r.CatId);
                    if (cat.EntClassId != entityClassId)
                        throw Fault(ErrorNotFound, "Category " + r.CatId + " is not a category of " + entityClassId + ".");
                    return new CatRule
                    {
                        Id = d.NewId(), CatId = r.CatId, Name = r.Name, Descr = r.Descr,
                        Conds = (r.Conds ?? new CatRuleCond[0]).Select(c => new CatRuleCond { PropDefId = c.PropDefId, Oper = c.Oper, Val = c.Val }).ToArray()
                    };
                }).ToArray();
                d.CatRuleCfgs.RemoveAll(c => c.EntClassId == entityClassId);
                CatRuleCfg cfg = new CatRuleCfg { EntClassId = entityClassId, ApplyToNew = applyToNew, Rules = stored };
                d.CatRuleCfgs.Add(cfg);
                return cfg;
            });
        }

        private static Cat Find(StoreData d, long id)
        {
            Cat cat = d.Cats.FirstOrDefault(c => c.Id == id);
            if (cat == null)
                throw Fault(ErrorNotFound, "No category " + id + ".");
            return cat;
        }
    }
}
