/*
 * Checks that Entity Framework can write to its database by inserting one User through a
 * DbContext, then reports success and waits for Enter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.SqlServerCe;

namespace efsqlce
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Trying to access the database...");
            using (var ctx=new UserContext())
            {
                User user = new User() { Name = "Roger" };
                ctx.Users.Add(user);
                // SaveChanges sends the insert, and any database failure throws here, so the
                // success message below is printed only after a successful save.
                ctx.SaveChanges();
            }
            Console.WriteLine("Sample user was created. EF6+SqlCe seems to work well.");
            Console.WriteLine("You may now try running eftest2.exe.");
            Console.WriteLine("Press ENTER to exit...");
            Console.ReadLine();
        }

        class User
        {
            /// <summary>
            /// By EF convention, an int key is store-generated, so the ID of a new user is assigned
            /// on save.
            /// </summary>
            [Key]
            public int ID { get; set; }
            public string Name { get; set; }
        }

        class UserContext : DbContext
        {
            public DbSet<User> Users { get; set; }
        }        
    }
}
