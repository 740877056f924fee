/*
 * Declares an option definition holding a description and a DataDefId string, and takes part in
 * JSON templating and dependency loading through the same interfaces as the other definition
 * types.
 */
using BattleTech.Data;
using ZENVORIA.Util;
using System;


namespace BattleTech
{
    internal class DataDrivenOptionDef: IJsonTemplated, DataManager.ILoadDependencies
    {
        public BaseDescriptionDef Description;
        public string DataDefId;

        public DataManager DataManager
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool DependenciesLoaded(uint loadWeight)
        {
            throw new NotImplementedException();
        }

        public void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            throw new NotImplementedException();
        }

        public string ToJSON()
        {
            throw new NotImplementedException();
        }
    }
}
