/*
 * Bundles head-portrait image bytes with the keys that find them: FilesCode, PECode, ID number and
 * ImagePath, all as settable properties.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class HeadPortraitDTO
    {
        public string FilesCode { get; set; }

        public string PECode { get; set; }

        public string ImagePath { get; set; }

        /// <summary>身份证号</summary>
        public string PID { get; set; }

        /// <summary>头像图片内容</summary>
        public byte[] HeadPortraitUrl { get; set; }
    }
}
