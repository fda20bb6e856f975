// Stand-in for the ERP host's database: its entities (MyApp.Domain.Entities) and its EF Core
// context (MyAppExt.Db.Contexts) on SQLite, with the small seed that the host example and the
// tests share.
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;

namespace MyApp.Domain.Entities
{
    public class Serie
    {
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public string NomSerie { get; set; } = "";
    }

    public class Exercici
    {
        public int CodiEmpresa { get; set; }
        public int CodiExercici { get; set; }
        public string NomExercici { get; set; } = "";
    }

    public class Proveidor
    {
        public int CodiEmpresa { get; set; }
        public int CodiProveidor { get; set; }
        public string NomFiscal { get; set; } = "";
    }

    public class Moneda
    {
        public string CodiMoneda { get; set; } = "";
        public int DecimalImport { get; set; }
    }

    public class AlbaraCompra
    {
        public int Id { get; set; }
        public int KeyDoc { get; set; }
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public int CodiAlbara { get; set; }
        public DateTime Data { get; set; }
        public string Estat { get; set; } = "Pendent";
        public int CodiProveidor { get; set; }
        public Proveidor Proveidor { get; set; } = null!;
        public int CodiMagatzem { get; set; }
        public string Referencia { get; set; } = "";
        public decimal TotalAmbDivisa { get; set; }
        public string CodiMoneda { get; set; } = "";
        public Moneda Moneda { get; set; } = null!;
        /// <summary>The invoice the note went into; null while it is pending.</summary>
        public int? FacturaKeyDoc { get; set; }
    }

    public class FacturaCompra
    {
        public int KeyDoc { get; set; }
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public int CodiExercici { get; set; }
        public int CodiFactura { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataComptable { get; set; }
        public string Estat { get; set; } = "Emesa";
        public int CodiProveidor { get; set; }
        public Proveidor Proveidor { get; set; } = null!;
        public decimal TotalAmbDivisa { get; set; }
        public string CodiMoneda { get; set; } = "";
        public Moneda Moneda { get; set; } = null!;
    }
}

namespace MyAppExt.Db.Contexts
{
    public class ExtendedAppDbContext(DbContextOptions<ExtendedAppDbContext> options) : DbContext(options)
    {
        public DbSet<Serie> Series => Set<Serie>();
        public DbSet<Exercici> Exercicis => Set<Exercici>();
        public DbSet<Proveidor> Proveidors => Set<Proveidor>();
        public DbSet<Moneda> Monedes => Set<Moneda>();
        public DbSet<AlbaraCompra> AlbaransCompra => Set<AlbaraCompra>();
        public DbSet<FacturaCompra> FacturesCompra => Set<FacturaCompra>();

        protected override void OnModelCreating(ModelBuilder model)
        {
            model.Entity<Serie>().HasKey(s => new { s.CodiEmpresa, s.CodiSerie });
            model.Entity<Exercici>().HasKey(e => new { e.CodiEmpresa, e.CodiExercici });
            model.Entity<Proveidor>().HasKey(p => new { p.CodiEmpresa, p.CodiProveidor });
            model.Entity<Moneda>().HasKey(m => m.CodiMoneda);
            model.Entity<AlbaraCompra>().HasIndex(a => a.KeyDoc).IsUnique();
            model.Entity<AlbaraCompra>().HasOne(a => a.Proveidor).WithMany().HasForeignKey(a => new { a.CodiEmpresa, a.CodiProveidor });
            model.Entity<AlbaraCompra>().HasOne<FacturaCompra>().WithMany().HasForeignKey(a => a.FacturaKeyDoc);
            model.Entity<FacturaCompra>().HasKey(f => f.KeyDoc);
            model.Entity<AlbaraCompra>().HasOne(a => a.Moneda).WithMany().HasForeignKey(a => a.CodiMoneda);
            model.Entity<FacturaCompra>().HasOne(f => f.Proveidor).WithMany().HasForeignKey(f => new { f.CodiEmpresa, f.CodiProveidor });
            model.Entity<FacturaCompra>().HasOne(f => f.Moneda).WithMany().HasForeignKey(f => f.CodiMoneda);
        }

        /// <summary>Creates the database with the seed when it is missing.</summary>
        public void CreaAmbDadesInicials()
        {
            if (!Database.EnsureCreated()) return;
            Series.AddRange(new Serie { CodiEmpresa = 1, CodiSerie = "A", NomSerie = "General" },
                new Serie { CodiEmpresa = 1, CodiSerie = "B", NomSerie = "Importació" });
            Exercicis.AddRange(new Exercici { CodiEmpresa = 1, CodiExercici = 2026, NomExercici = "Exercici 2026" },
                new Exercici { CodiEmpresa = 1, CodiExercici = 2025, NomExercici = "Exercici 2025" });
            Proveidors.AddRange(new Proveidor { CodiEmpresa = 1, CodiProveidor = 1, NomFiscal = "Ferros Vallès SL" },
                new Proveidor { CodiEmpresa = 1, CodiProveidor = 2, NomFiscal = "Papers Osona SA" },
                new Proveidor { CodiEmpresa = 1, CodiProveidor = 3, NomFiscal = "Tokio Parts KK" });
            Monedes.AddRange(new Moneda { CodiMoneda = "EUR", DecimalImport = 2 }, new Moneda { CodiMoneda = "JPY", DecimalImport = 0 });
            for (int codi = 1; codi <= 3; codi++)
                FacturesCompra.Add(new FacturaCompra { KeyDoc = codi, CodiEmpresa = 1, CodiSerie = "A", CodiExercici = 2026, CodiFactura = codi,
                    Data = new(2026, codi, 28), DataComptable = new(2026, codi, 28), CodiProveidor = codi, TotalAmbDivisa = 100m * codi, CodiMoneda = "EUR" });
            FacturesCompra.Add(new FacturaCompra { KeyDoc = 4, CodiEmpresa = 1, CodiSerie = "B", CodiExercici = 2026, CodiFactura = 1,
                Data = new(2026, 4, 1), DataComptable = new(2026, 4, 1), CodiProveidor = 2, TotalAmbDivisa = 55m, CodiMoneda = "EUR" });
            SaveChanges();
            // KeyDoc, serie, number, date, supplier, total, currency; note 107 is already invoiced.
            var albarans = new (int, string, int, DateTime, int, decimal, string)[]
            {
                (101, "A", 1, new(2026, 1, 15), 1, 1234.5m, "EUR"),
                (102, "A", 2, new(2026, 3, 1), 1, 80m, "EUR"),
                (103, "A", 3, new(2026, 6, 30), 3, 15000m, "JPY"),
                (104, "A", 4, new(2026, 2, 10), 2, 310.25m, "EUR"),
                (105, "B", 1, new(2026, 4, 5), 1, 99.9m, "EUR"),
                (106, "A", 5, new(2025, 12, 31), 1, 45m, "EUR"),
                (107, "A", 6, new(2026, 5, 20), 1, 600m, "EUR"),
                (108, "A", 7, new(2026, 6, 30), 1, 15.75m, "EUR"),
            };
            foreach (var (keyDoc, serie, codi, data, proveidor, total, moneda) in albarans)
                AlbaransCompra.Add(new AlbaraCompra { KeyDoc = keyDoc, CodiEmpresa = 1, CodiSerie = serie, CodiAlbara = codi, Data = data,
                    CodiProveidor = proveidor, CodiMagatzem = 1, Referencia = $"REF-{keyDoc}", TotalAmbDivisa = total, CodiMoneda = moneda,
                    FacturaKeyDoc = keyDoc == 107 ? 3 : null, Estat = keyDoc == 107 ? "Facturat" : "Pendent" });
            SaveChanges();
        }
    }
}
