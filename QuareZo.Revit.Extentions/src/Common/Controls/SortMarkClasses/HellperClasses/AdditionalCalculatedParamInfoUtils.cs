/*
 * Defines three fixed GUID strings that mark special entries in a parameter list, factories that
 * wrap each one in a ParamInfo with a translated caption, and string extensions that recognize
 * those ids. The factories and the checks read the same static fields.
 */
using QuareZo.BimCore.Enums;
using QuareZo.BimCore.Models.Parameters;
using Autodesk.Revit.DB;
using QuareZo.Revit.Extentions.Utilities;

namespace QuareZo.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;

public static class AdditionalCalculatedParamInfoUtils
    {
        /// <summary>
        /// These are uppercase, hyphenated GUID strings, and the checks below compare with ==,
        /// which is ordinal and case-sensitive, so a lowercase spelling of the same GUID is not
        /// matched.
        /// </summary>
        public static string ByConfigParamGuid = "6D0E0173-3C21-4896-B996-9FB0F8EF743B";
        public static string CreateSharedParamGuid = "9F2B2CB6-2F4E-4915-B0DB-F47B31083911";
        public static string CalculatedSortMarkParamGuid = "954C61B0-1066-4FE2-89EE-4832D32C8857";
        
        public static ParamInfo ConstructByConfigurationParamInfo() 
        {
            // Only the id and caption are set here. Unlike the sort-mark entry below, this entry
            // gets no source, storage type or read-only flag.
            return new ParamInfo(
                ByConfigParamGuid, 
                TranslationUtilities.GetText("globalCaptionParameterByConfiguration", "<Select Predefined Configuration with Parameter>"));
        }

        public static ParamInfo ConstructCreateSharedParamParamInfo() 
        {
            return new ParamInfo(
                CreateSharedParamGuid,
                TranslationUtilities.GetText("globalCaptionCreateNewSharedParameterItem", "<Create New Shared Parameter>"));
        }
        
        /// <summary>
        /// Параметр Порядковый номер в пределах Знака позиции для написания расчетной формулы
        /// </summary>
        public static ParamInfo ConstructSortMarkNumberParameterData()
        {
            return new ParamInfo
            {
                Uid = CalculatedSortMarkParamGuid,
                Name = TranslationUtilities.GetText("globalCaptionSortMarkNumber", "Sort Mark Number"),
                Source = ParameterSource.Project,
                ParamStorageType = StorageType.Integer,
                IsReadOnly = true
            };
        }
        
        public static bool IsByConfigParam(this string uid) => uid == ByConfigParamGuid;
        public static bool IsCreateSharedParamGuid(this string uid) => uid == CreateSharedParamGuid;
        public static bool IsCalculatedSortMarkParamGuid(this string uid) => uid == CalculatedSortMarkParamGuid;

    }
