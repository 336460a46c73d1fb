using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace Dashboard
{
    /// <summary>
    /// The aircraft offered for rent or purchase.
    /// </summary>
    public static class AppConfig
    {
        public static List<ContractOffer> ege { get; set; } = new List<ContractOffer>();

        /// <summary>
        /// Loads the offers table (a JSON array of ContractOffer) from the path. When it cannot be
        /// read, the error is shown over the owner and the offers stay as they were.
        /// </summary>
        public static void bdo(string path, Form owner)
        {
            try
            {
                ege = JsonSerializer.Deserialize<List<ContractOffer>>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, owner?.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
