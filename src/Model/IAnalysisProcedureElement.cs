/*
 * Common surface of procedure steps: a fixed Name, plus parameters that are listed, set and read
 * by name, with all values as strings.
 */
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    interface IAnalysisProcedureElement
    {

        #region property
        string Name
        {
            get;
        }
        #endregion

        #region method
        List<string> GetParameterNames();

        void SetParameter(string name, string value);

        string GetValue(string name);

        #endregion
    }
}
