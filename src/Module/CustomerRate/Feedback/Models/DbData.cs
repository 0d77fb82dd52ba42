/*
 * Maps one queued row of the mdl_data SQLite table: an auto-increment id, a text payload and its
 * creation time.
 */
using System;
using SQLite;

namespace App.Module.CustomerRate.Feedback.Models
{
    [Table("mdl_data")]
    public class DbData
    {
        [PrimaryKey]
        [AutoIncrement]
        [Column("id")]
        public int Id { get; set; }

        [Column("data")]
        public string Data { get; set; }

        [Column("created")]
        public DateTime CreationDate { get; set; }
    }
}
